/*
 * Horizontal alignment values: left, center and right, as 0 to 2.
 */
namespace SX_PDF_LIB_NET
{
	public enum PDF_HALIGN
	{
		PDF_HALIGN_RIGHT = 2,
		PDF_HALIGN_CENTER = 1,
		PDF_HALIGN_LEFT = 0
	}
}
