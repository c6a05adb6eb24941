/*
 * Page is a drawing with orientation, user unit and annotation opacity. Annotations from a page of
 * another document can be imported, with that document given either as a raw handle or as a
 * library document object.
 */
using System;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IPage : IDrawing
	{
		PDF_ROTATION_ANGLE Orientation { get; set; }

		double UserUnit { get; set; }

		double AnnotationsOpacity { get; set; }

		void ImportAnnotations(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay);

		/// <summary>
		/// The full namespace is required because SX_PDF_LIB_NET.RichEdit declares its own
		/// IDocument, which the bare name would resolve to.
		/// </summary>
		void ImportAnnotations(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay);
	}
}
