/*
 * Factory for the rich-edit object kinds: documents, pages, drawings, content objects, text
 * styles, bitmaps, pens, brushes, gradients and tags. Every kind except documents has an overload
 * that takes an existing object of that kind; for pages, this is an IDrawing. Other overloads
 * create an object empty, from a type enum or from a size. A page can also be built from a page of
 * a loaded document, given either as a handle or as an object.
 */
using System;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IRichEdit
	{
		IDocument CreateDocument();

		IPage CreatePage(IDrawing pDrawing);

		IPage CreatePage(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay);

		/// <summary>
		/// Written in full because the bare IDocument here means SX_PDF_LIB_NET.RichEdit.IDocument.
		/// </summary>
		IPage CreatePage(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay);

		IPage CreatePage(double dWidth, double dHeight);

		IDrawing CreateDrawing(IDrawing pDrawing);

		IDrawing CreateDrawing();

		IContentObject CreateContentObject(IContentObject pObject);

		IContentObject CreateContentObject(PDF_RE_OBJECT_TYPE eType);

		ITextStyle CreateTextStyle(ITextStyle pStyle);

		ITextStyle CreateTextStyle();

		IBitmap CreateBitmap(IBitmap pBitmap);

		IBitmap CreateBitmap();

		IPen CreatePen(IPen pPen);

		IPen CreatePen();

		IBrush CreateBrush(IBrush pBrush);

		IBrush CreateBrush(PDF_RE_BRUSH_TYPE eType);

		IGradient CreateGradient(IGradient pGradient);

		IGradient CreateGradient(PDF_RE_GRADIENT_TYPE eType);

		ITag CreateTag(ITag pTag);

		ITag CreateTag();
	}
}
