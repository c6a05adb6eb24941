/*
 * Caret symbol choice: NONE is 0 and therefore the default, and PARAGRAPH is 1.
 */
namespace SX_PDF_LIB_NET
{
    public enum PDF_CARET_SYMBOL:int
    {
        PDF_CARET_SYMBOL_PARAGRAPH	= 0x00000001,
        PDF_CARET_SYMBOL_NONE	    = 0x00000000
    }
}
