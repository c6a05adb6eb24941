/*
 * Wraps native annotation, form-control and canvas pointers from SX_PDF_LIB in managed classes
 * that hold nothing but that pointer. Each member forwards it to a static Engine call, mostly
 * reading or writing an annotation dictionary key such as /F, /NM, /Rect, /Contents or /M.
 * CFormControl inherits the annotation pointer and reaches its parent field through Engine.FieldOf
 * to read and write /Ff bits. Members that return other wrappers (CActions, CPDFCanvas) build a
 * new one on every call.
 */
using System;
using System.IO;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    class CAnnotation : IAnnotation
    {
        /// <summary>
        /// The constructor stores this pointer without a check, so a null pointer is only noticed
        /// when an Engine call receives it.
        /// </summary>
        internal unsafe SX_PDF_LIB.IAnnotation* m_pNObj;

        internal unsafe CAnnotation(SX_PDF_LIB.IAnnotation* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe PDF_ANNOTATION_TYPE AnnotationType => Engine.AnnotType(m_pNObj);
        public unsafe ulong Flags { get => Engine.Get<ulong>(m_pNObj, "/F"); set => Engine.Set(m_pNObj, "/F", value); }
        /// <summary>
        /// A new CActions is built per call, so two calls for the same event give two distinct
        /// wrapper objects.
        /// </summary>
        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
        public unsafe IPDFCanvas GetCanvas() => new CPDFCanvas(Engine.Canvas(m_pNObj));
        public unsafe string ID { get => Engine.Get<string>(m_pNObj, "/NM"); set => Engine.Set(m_pNObj, "/NM", value); }

        public bool IsMarkup
        {
            get
            {
                // The type is treated as bit flags: the annotation counts as markup only when none
                // of the listed kinds' bits is set. A link annotation, for example, leaves a
                // nonzero AND, so the result is false.
                return (AnnotationType & (PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CONTROL | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POPUP | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN
                    | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_PRINTERMARK | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_TRAPNET | PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN)) == 0;
            }
        }

        public unsafe PDF_Rect RectArea { get => Engine.Get<PDF_Rect>(m_pNObj, "/Rect"); set => Engine.Set(m_pNObj, "/Rect", value); }
        public unsafe string Text { get => Engine.Get<string>(m_pNObj, "/Contents"); set => Engine.Set(m_pNObj, "/Contents", value); }
        public unsafe DateTime Time { get => Engine.Get<DateTime>(m_pNObj, "/M"); set => Engine.Set(m_pNObj, "/M", value); }
    }

    class CFormControl : CAnnotation, IFormControl
    {
        internal unsafe CFormControl(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// The field is looked up again on every access, so each FieldFlag or SetFieldFlag call
        /// does its own Engine.FieldOf.
        /// </summary>
        internal unsafe SX_PDF_LIB.IFieldItem* Field { get { return Engine.FieldOf(m_pNObj); } }
        /// <summary>
        /// iBit is a mask value, not a bit index; CFieldItem passes 1, 2 and 4 the same way.
        /// </summary>
        internal unsafe bool FieldFlag(int iBit) => Engine.GetFlag(Field, "/Ff", iBit);
        internal unsafe void SetFieldFlag(int iBit, bool bOn) => Engine.SetFlag(Field, "/Ff", iBit, bOn);
        public unsafe PDF_ControlDesign Design { get => Engine.Design(m_pNObj); set => Engine.SetDesign(m_pNObj, value); }
        public unsafe string FieldName => Engine.FieldName(m_pNObj);
        /// <summary>
        /// The stored bit means spell checking is off, so both directions invert it: setting
        /// SpellCheck to false turns bit 1 &lt;&lt; 22 on.
        /// </summary>
        public unsafe bool SpellCheck { get => !FieldFlag(1 << 22); set => SetFieldFlag(1 << 22, !value); }
        public unsafe void Refresh(bool bClearOnly) => Engine.RefreshControls(m_pNObj, bClearOnly);
        public unsafe PDF_CONTROL_TYPE Type => Engine.ControlType(m_pNObj);
    }

    class CPDFCanvas : IPDFCanvas
    {
        internal unsafe SX_PDF_LIB.IPDFCanvas* m_pNObj;

        internal unsafe CPDFCanvas(SX_PDF_LIB.IPDFCanvas* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// The context is requested at the given width and height.
        /// </summary>
        public unsafe IntPtr GetContext(double dWidth, double dHeight) => Engine.CanvasContext(m_pNObj, dWidth, dHeight);
        public unsafe void PaintClipArt(PDF_ATTACHMENT_TYPE eType) => Engine.CanvasClipArt(m_pNObj, eType);
        public unsafe void PaintClipArt(PDF_COMMENT_TYPE eType) => Engine.CanvasClipArt(m_pNObj, eType);
        public unsafe void PaintClipArt(PDF_SOUND_TYPE eType) => Engine.CanvasClipArt(m_pNObj, eType);
        public unsafe void PaintClipArt(PDF_STAMP_TYPE eType) => Engine.CanvasClipArt(m_pNObj, eType);
        public unsafe void PaintImage(System.Drawing.Bitmap Bitmap) => Engine.CanvasImage(m_pNObj, Bitmap);
        public unsafe void PaintImage(System.Drawing.Imaging.Metafile pMetafile) => Engine.CanvasImage(m_pNObj, pMetafile);
        /// <summary>
        /// The handle is widened to an IntPtr and wrapped with deleteEmf false, so disposing the
        /// Metafile leaves the EMF handle to the caller.
        /// </summary>
        public unsafe void PaintImage(uint hEMF) => Engine.CanvasImage(m_pNObj, new System.Drawing.Imaging.Metafile(new IntPtr(hEMF), false));
        public unsafe void PaintText(string sText, string sFontFace, double dFontSize) => Engine.CanvasText(m_pNObj, sText, sFontFace, dFontSize);

        /// <summary>
        /// CNPDFProgressWrapper.Run supplies the value p passed to Engine.CanvasRelease, derived
        /// from the caller's IProgress.
        /// </summary>
        public unsafe void ReleaseContext(IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.CanvasRelease(m_pNObj, p));

        /// <summary>
        /// Canvas settings use plain key names without the leading slash used for annotation
        /// dictionary keys.
        /// </summary>
        public unsafe void SetOpacity(ulong uValue) => Engine.Set(m_pNObj, "Opacity", uValue);
        public unsafe void SetRotation(ulong uValue) => Engine.Set(m_pNObj, "Rotation", uValue);
        public unsafe void SetTextColor(PDF_Color Color) => Engine.Set(m_pNObj, "TextColor", Color);
        public unsafe void SetTextStyle(PDF_FONT_STYLE Style) => Engine.Set(m_pNObj, "TextStyle", Style);
    }
}
