/*
 * Font embedding choices, numbered from zero: none, all and original.
 */
namespace SX_PDF_LIB_NET
{
	public enum PDF_FONT_EMB
	{
		PDF_FONT_EMB_ORIGINAL = 2,
		PDF_FONT_EMB_ALL = 1,
		PDF_FONT_EMB_NONE = 0
	}
}
