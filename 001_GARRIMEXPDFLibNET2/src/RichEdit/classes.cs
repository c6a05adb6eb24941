using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Engine = SX_PDF_LIB.Engine;
namespace SX_PDF_LIB_NET.RichEdit
{
    class CRichEdit : IRichEdit
    {
        internal unsafe SX_PDF_LIB.RichEdit.IRichEdit* m_pNObj;

        public unsafe CRichEdit(SX_PDF_LIB.RichEdit.IRichEdit* pRichEdit)
        {
            m_pNObj = pRichEdit; 
        }

        public unsafe IBitmap CreateBitmap() { return (IBitmap)CObjects.Create(Engine.NewObject(m_pNObj, "Bitmap", null)); }

        public IBitmap CreateBitmap(IBitmap pBitmap) { return (IBitmap)pBitmap.Clone(); }

        public IBrush CreateBrush(IBrush pBrush) { return (IBrush)pBrush.Clone(); }

        public unsafe IBrush CreateBrush(PDF_RE_BRUSH_TYPE eType) { return (IBrush)CObjects.Create(Engine.NewObject(m_pNObj, eType, null)); }

        public IContentObject CreateContentObject(IContentObject pObject) { return (IContentObject)pObject.Clone(); }

        public unsafe IContentObject CreateContentObject(PDF_RE_OBJECT_TYPE eType) { return (IContentObject)CObjects.Create(Engine.NewObject(m_pNObj, eType, null)); }

        public unsafe IDocument CreateDocument() { return new CDocument((SX_PDF_LIB.RichEdit.IDocument*)Engine.NewObject(m_pNObj, "Document", null)); }

        public unsafe IDrawing CreateDrawing() { return (IDrawing)CObjects.Create(Engine.NewObject(m_pNObj, "Drawing", null)); }

        public unsafe IDrawing CreateDrawing(IDrawing pDrawing) { return (IDrawing)CObjects.Create(Engine.NewObject(m_pNObj, "Drawing", CObjects.Ptr(pDrawing))); }

        public IGradient CreateGradient(IGradient pGradient) { return (IGradient)pGradient.Clone(); }

        public unsafe IGradient CreateGradient(PDF_RE_GRADIENT_TYPE eType) { return (IGradient)CObjects.Create(Engine.NewObject(m_pNObj, eType, null)); }

        public unsafe IPage CreatePage(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) { return CreatePage((IntPtr)((SX_PDF_LIB_NET.CDocument)pDocument).m_pNObj, iPageIndex, eAnnotationsOverlay); }

        public unsafe IPage CreatePage(IDrawing pDrawing) { return (IPage)CObjects.Create(Engine.NewObject(m_pNObj, "Page", CObjects.Ptr(pDrawing))); }

        public unsafe IPage CreatePage(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) { return new CPage(Engine.CreatePage(m_pNObj, hDocument, iPageIndex, eAnnotationsOverlay)); }

        public unsafe IPage CreatePage(double dWidth, double dHeight)
        {
            IPage pPage = (IPage)CObjects.Create(Engine.NewObject(m_pNObj, "Page", null));
            pPage.RectArea = new RectangleF(0, 0, (float)dWidth, (float)dHeight);
            return pPage;
        }

        public unsafe IPen CreatePen() { return (IPen)CObjects.Create(Engine.NewObject(m_pNObj, "Pen", null)); }

        public IPen CreatePen(IPen pPen) { return (IPen)pPen.Clone(); }

        public unsafe ITag CreateTag() { return (ITag)CObjects.Create(Engine.NewObject(m_pNObj, "Tag", null)); }

        public ITag CreateTag(ITag pTag) { return (ITag)pTag.Clone(); }

        public unsafe ITextStyle CreateTextStyle() { return (ITextStyle)CObjects.Create(Engine.NewObject(m_pNObj, "TextStyle", null)); }

        public ITextStyle CreateTextStyle(ITextStyle pStyle) { return (ITextStyle)pStyle.Clone(); }
    }
}
