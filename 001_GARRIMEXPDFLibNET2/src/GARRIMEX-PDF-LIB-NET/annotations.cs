using System;
using System.IO;

namespace SX_PDF_LIB_NET
{
    class CAnnotation : IAnnotation
    {
        internal unsafe SX_PDF_LIB.IAnnotation* m_pNObj;

        internal unsafe CAnnotation(SX_PDF_LIB.IAnnotation* pNObj)
        {
            m_pNObj = pNObj;
        }

        public PDF_ANNOTATION_TYPE AnnotationType
        {
            get { throw new System.NotImplementedException(); }
        }

        public ulong Flags
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IActions GetActions(PDF_EVENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public IPDFCanvas GetCanvas()
        {
            throw new System.NotImplementedException();
        }

        public string ID
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool IsMarkup
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Rect RectArea
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Text
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public DateTime Time
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CFormControl : CAnnotation, IFormControl
    {
        internal unsafe CFormControl(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public PDF_ControlDesign Design
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string FieldName
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Refresh( bool bClearOnly)
        {
            throw new System.NotImplementedException();
        }

        public PDF_CONTROL_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CPDFCanvas : IPDFCanvas
    {
        internal unsafe SX_PDF_LIB.IPDFCanvas* m_pNObj;

        internal unsafe CPDFCanvas(SX_PDF_LIB.IPDFCanvas* pNObj)
        {
            m_pNObj = pNObj;
        }

        public IntPtr GetContext(double dWidth, double dHeight)
        {
            throw new System.NotImplementedException();
        }

        public void PaintClipArt(PDF_ATTACHMENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void PaintClipArt(PDF_COMMENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void PaintClipArt(PDF_SOUND_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void PaintClipArt(PDF_STAMP_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void PaintImage(System.Drawing.Bitmap Bitmap)
        {
            throw new System.NotImplementedException();
        }

        public void PaintImage(System.Drawing.Imaging.Metafile pMetafile)
        {
            throw new System.NotImplementedException();
        }

        public void PaintImage(uint hEMF)
        {
            throw new System.NotImplementedException();
        }

        public void PaintText(string sText, string sFontFace, double dFontSize)
        {
            throw new System.NotImplementedException();
        }

        public void ReleaseContext(IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void SetOpacity(ulong uValue)
        {
            throw new System.NotImplementedException();
        }

        public void SetRotation(ulong uValue)
        {
            throw new System.NotImplementedException();
        }

        public void SetTextColor(PDF_Color Color)
        {
            throw new System.NotImplementedException();
        }

        public void SetTextStyle(PDF_FONT_STYLE Style)
        {
            throw new System.NotImplementedException();
        }
    }
}
