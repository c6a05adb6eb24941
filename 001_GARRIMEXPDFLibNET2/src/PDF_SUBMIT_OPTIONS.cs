/*
 * Submit options enum holding a single default member.
 */
namespace SX_PDF_LIB_NET
{
	public enum PDF_SUBMIT_OPTIONS
	{
		PDF_SUBMIT_DEFAULT = 32768
	}
}
