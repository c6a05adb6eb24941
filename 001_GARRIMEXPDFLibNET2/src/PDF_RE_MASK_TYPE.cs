/*
 * Mask interpretation for IContentObject.MaskType: alpha is zero and luminosity is one.
 */
namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_MASK_TYPE
	{
		Luminosity = 1,
		Alpha = 0
	}
}
