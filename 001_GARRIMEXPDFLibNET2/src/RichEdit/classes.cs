using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace SX_PDF_LIB_NET.RichEdit
{
    class CRichEdit : IRichEdit
    {
        internal unsafe SX_PDF_LIB.RichEdit.IRichEdit* m_pNObj;

        public unsafe CRichEdit(SX_PDF_LIB.RichEdit.IRichEdit* pRichEdit)
        {
            m_pNObj = pRichEdit; 
        }

        public IBitmap CreateBitmap()
        {
            throw new System.NotImplementedException();
        }

        public IBitmap CreateBitmap(IBitmap pBitmap)
        {
            throw new System.NotImplementedException();
        }

        public IBrush CreateBrush(IBrush pBrush)
        {
            throw new System.NotImplementedException();
        }

        public IBrush CreateBrush(PDF_RE_BRUSH_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public IContentObject CreateContentObject(IContentObject pObject)
        {
            throw new System.NotImplementedException();
        }

        public IContentObject CreateContentObject(PDF_RE_OBJECT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public IDocument CreateDocument()
        {
            throw new System.NotImplementedException();
        }

        public IDrawing CreateDrawing()
        {
            throw new System.NotImplementedException();
        }

        public IDrawing CreateDrawing(IDrawing pDrawing)
        {
            throw new System.NotImplementedException();
        }

        public IGradient CreateGradient(IGradient pGradient)
        {
            throw new System.NotImplementedException();
        }

        public IGradient CreateGradient(PDF_RE_GRADIENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public IPage CreatePage(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            throw new System.NotImplementedException();
        }

        public IPage CreatePage(IDrawing pDrawing)
        {
            throw new System.NotImplementedException();
        }

        public IPage CreatePage(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            throw new System.NotImplementedException();
        }

        public IPage CreatePage(double dWidth, double dHeight)
        {
            throw new System.NotImplementedException();
        }

        public IPen CreatePen()
        {
            throw new System.NotImplementedException();
        }

        public IPen CreatePen(IPen pPen)
        {
            throw new System.NotImplementedException();
        }

        public ITag CreateTag()
        {
            throw new System.NotImplementedException();
        }

        public ITag CreateTag(ITag pTag)
        {
            throw new System.NotImplementedException();
        }

        public ITextStyle CreateTextStyle()
        {
            throw new System.NotImplementedException();
        }

        public ITextStyle CreateTextStyle(ITextStyle pStyle)
        {
            throw new System.NotImplementedException();
        }
    }
}
