/*
 * Factory for rich-edit objects bound to one native rich-edit instance. Objects of a named or
 * enumerated kind are made by Engine.NewObject and wrapped through CObjects.Create, so the
 * returned class follows the new object's Type value. Most overloads that take an existing object
 * return its Clone instead. Documents, and pages made from a PDF document handle, skip CObjects
 * and are wrapped directly.
 */
using System;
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
        /// <summary>
        /// The kind is passed as object, so either an enum member or a string reaches Engine. The
        /// optional source object and any extra values, such as a key and its value in
        /// CreatePage(double, double), go along unchanged.
        /// </summary>
        unsafe IBaseObject New(object eKind, IBaseObject pFrom = null, params object[] values) { return CObjects.Create(Engine.NewObject(m_pNObj, eKind, CObjects.Ptr(pFrom), values)); }
        public IBitmap CreateBitmap() => (IBitmap)New("Bitmap");
        public IBitmap CreateBitmap(IBitmap pBitmap) => (IBitmap)pBitmap.Clone();
        public IBrush CreateBrush(IBrush pBrush) => (IBrush)pBrush.Clone();
        public IBrush CreateBrush(PDF_RE_BRUSH_TYPE eType) => (IBrush)New(eType);
        public IContentObject CreateContentObject(IContentObject pObject) => (IContentObject)pObject.Clone();
        public IContentObject CreateContentObject(PDF_RE_OBJECT_TYPE eType) => (IContentObject)New(eType);
        /// <summary>
        /// Wrapped by hand because CDocument is not a CBaseObject and CObjects.Create has no
        /// "Document" case.
        /// </summary>
        public unsafe IDocument CreateDocument() => new CDocument((SX_PDF_LIB.RichEdit.IDocument*)Engine.NewObject(m_pNObj, "Document", null));
        public IDrawing CreateDrawing() => (IDrawing)New("Drawing");
        /// <summary>
        /// Unlike the other copy overloads, this one and CreatePage(IDrawing) hand the source
        /// object to NewObject instead of calling Clone.
        /// </summary>
        public IDrawing CreateDrawing(IDrawing pDrawing) => (IDrawing)New("Drawing", pDrawing);
        public IGradient CreateGradient(IGradient pGradient) => (IGradient)pGradient.Clone();
        public IGradient CreateGradient(PDF_RE_GRADIENT_TYPE eType) => (IGradient)New(eType);
        /// <summary>
        /// Casts to SX_PDF_LIB_NET.CDocument and forwards its native pointer as a handle; any other
        /// IDocument implementation throws InvalidCastException.
        /// </summary>
        public unsafe IPage CreatePage(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) => CreatePage((IntPtr)((SX_PDF_LIB_NET.CDocument)pDocument).m_pNObj, iPageIndex, eAnnotationsOverlay);
        public IPage CreatePage(IDrawing pDrawing) => (IPage)New("Page", pDrawing);
        public unsafe IPage CreatePage(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) => new CPage(Engine.CreatePage(m_pNObj, hDocument, iPageIndex, eAnnotationsOverlay));
        /// <summary>
        /// Places RectArea at the origin and narrows the sizes to float; CreatePage(612, 792) gives
        /// RectangleF(0, 0, 612, 792).
        /// </summary>
        public IPage CreatePage(double dWidth, double dHeight) => (IPage)New("Page", null, "RectArea", new System.Drawing.RectangleF(0, 0, (float)dWidth, (float)dHeight));
        public IPen CreatePen() => (IPen)New("Pen");
        public IPen CreatePen(IPen pPen) => (IPen)pPen.Clone();
        public ITag CreateTag() => (ITag)New("Tag");
        public ITag CreateTag(ITag pTag) => (ITag)pTag.Clone();
        public ITextStyle CreateTextStyle() => (ITextStyle)New("TextStyle");
        public ITextStyle CreateTextStyle(ITextStyle pStyle) => (ITextStyle)pStyle.Clone();
    }
}
