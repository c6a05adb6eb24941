/*
 * Brush kinds reported by IBrush.Type and taken by IRichEdit.CreateBrush.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_BRUSH_TYPE
	{
		Gradient = 2,
		Pattern = 1,
		Solid = 0
	}
}
