/*
 * Line join styles for IPen.JoinStyle, with miter join as the zero value.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_LINEJOIN_STYLE
	{
		RoundJoin = 2,
		BevelJoin = 1,
		MiterJoin = 0
	}
}
