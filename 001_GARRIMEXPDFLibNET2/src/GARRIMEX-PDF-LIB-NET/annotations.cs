using System;
using System.IO;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    class CAnnotation : IAnnotation
    {
        internal unsafe SX_PDF_LIB.IAnnotation* m_pNObj;

        internal unsafe CAnnotation(SX_PDF_LIB.IAnnotation* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe PDF_ANNOTATION_TYPE AnnotationType { get { return Engine.AnnotType(m_pNObj); } }

        public unsafe ulong Flags { get { return Engine.Get<ulong>(m_pNObj, "/F"); } set { Engine.Set(m_pNObj, "/F", value); } }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(Engine.Actions(m_pNObj, eType)); }

        public unsafe IPDFCanvas GetCanvas() { return new CPDFCanvas(Engine.Canvas(m_pNObj)); }

        public unsafe string ID { get { return Engine.Get<string>(m_pNObj, "/NM"); } set { Engine.Set(m_pNObj, "/NM", value); } }

        // The markup annotations of the PDF specification (those that may have an author, a popup...).
        public bool IsMarkup
        {
            get
            {
                return (AnnotationType & (PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_REDACT)) != 0;
            }
        }

        public unsafe PDF_Rect RectArea { get { return Engine.Get<PDF_Rect>(m_pNObj, "/Rect"); } set { Engine.Set(m_pNObj, "/Rect", value); } }

        public unsafe string Text { get { return Engine.Get<string>(m_pNObj, "/Contents"); } set { Engine.Set(m_pNObj, "/Contents", value); } }

        public unsafe DateTime Time { get { return Engine.Get<DateTime>(m_pNObj, "/M"); } set { Engine.Set(m_pNObj, "/M", value); } }
    }

    class CFormControl : CAnnotation, IFormControl
    {
        internal unsafe CFormControl(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_ControlDesign Design { get { return Engine.Design(m_pNObj); } set { Engine.SetDesign(m_pNObj, value); } }

        public unsafe string FieldName { get { return Engine.FieldName(m_pNObj); } }

        public unsafe void Refresh( bool bClearOnly) { Engine.RefreshControl(m_pNObj, bClearOnly); }

        public unsafe PDF_CONTROL_TYPE Type { get { return Engine.ControlType(m_pNObj); } }
    }

    class CPDFCanvas : IPDFCanvas
    {
        internal unsafe SX_PDF_LIB.IPDFCanvas* m_pNObj;

        internal unsafe CPDFCanvas(SX_PDF_LIB.IPDFCanvas* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe IntPtr GetContext(double dWidth, double dHeight) { return Engine.CanvasContext(m_pNObj, dWidth, dHeight); }

        public unsafe void PaintClipArt(PDF_ATTACHMENT_TYPE eType) { Engine.CanvasClipArt(m_pNObj, eType); }

        public unsafe void PaintClipArt(PDF_COMMENT_TYPE eType) { Engine.CanvasClipArt(m_pNObj, eType); }

        public unsafe void PaintClipArt(PDF_SOUND_TYPE eType) { Engine.CanvasClipArt(m_pNObj, eType); }

        public unsafe void PaintClipArt(PDF_STAMP_TYPE eType) { Engine.CanvasClipArt(m_pNObj, eType); }

        public unsafe void PaintImage(System.Drawing.Bitmap Bitmap) { Engine.CanvasImage(m_pNObj, Bitmap); }

        public unsafe void PaintImage(System.Drawing.Imaging.Metafile pMetafile) { Engine.CanvasImage(m_pNObj, pMetafile); }

        public unsafe void PaintImage(uint hEMF) { Engine.CanvasImage(m_pNObj, new System.Drawing.Imaging.Metafile(new IntPtr(hEMF), false)); }

        public unsafe void PaintText(string sText, string sFontFace, double dFontSize) { Engine.CanvasText(m_pNObj, sText, sFontFace, dFontSize); }

        public unsafe void ReleaseContext(IProgress pProg)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                Engine.CanvasRelease(m_pNObj, pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe void SetOpacity(ulong uValue) { Engine.Set(m_pNObj, "Opacity", uValue); }

        public unsafe void SetRotation(ulong uValue) { Engine.Set(m_pNObj, "Rotation", uValue); }

        public unsafe void SetTextColor(PDF_Color Color) { Engine.Set(m_pNObj, "TextColor", Color); }

        public unsafe void SetTextStyle(PDF_FONT_STYLE Style) { Engine.Set(m_pNObj, "TextStyle", Style); }
    }
}
