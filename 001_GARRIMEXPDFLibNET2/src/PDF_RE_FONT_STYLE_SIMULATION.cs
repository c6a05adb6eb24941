/*
 * Font style simulation values; BoldItalic equals Bold combined with Italic, giving 3.
 */
namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_FONT_STYLE_SIMULATION
	{
		BoldItalic = 3,
		Italic = 2,
		Bold = 1,
		None = 0
	}
}
