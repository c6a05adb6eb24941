/*
 * DEFAULT and 1A share the value 0, while 1B is 1.
 */
namespace SX_PDF_LIB_NET
{
    public enum PDF_A_OPTIONS:int
    {
        PDF_A_OPTIONS_1B	= 0x00000001,
	    PDF_A_OPTIONS_1A	= 0x00000000,
	    PDF_A_OPTIONS_DEFAULT	= 0x00000000
    }
}
