/*
 * Line cap styles for IPen.CapStyle, with flat cap as the zero value.
 */
namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_LINECAP_STYLE
	{
		RoundCap = 2,
		SquareCap = 1,
		FlatCap = 0
	}
}
