/*
 * Colour space choice: RGB is 0 and therefore the default, and CMYK is 1.
 */
namespace SX_PDF_LIB_NET
{
    public enum PDF_COLOR_SPACE:int
    {
        PDF_COLOR_SPACE_CMYK    = 0x00000001,
        PDF_COLOR_SPACE_RGB     = 0x00000000
    }
}
