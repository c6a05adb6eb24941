/*
 * Vertical alignment values: top, center and bottom, as 0 to 2.
 */
namespace SX_PDF_LIB_NET
{
	public enum PDF_VALIGN
	{
		PDF_VALIGN_BOTTOM = 2,
		PDF_VALIGN_CENTER = 1,
		PDF_VALIGN_TOP = 0
	}
}
