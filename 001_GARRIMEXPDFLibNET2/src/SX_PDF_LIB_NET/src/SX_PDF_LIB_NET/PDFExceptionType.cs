/*
 * Error kinds numbered from 0 to 11 and listed in descending order. PDF_UNKNOWN is 0, so
 * default(PDFExceptionType) reads as unknown.
 */
namespace SX_PDF_LIB_NET
{
    public enum PDFExceptionType
    {
        PDF_INCOMPLETELIB   = 11,
        PDF_BADPASS         = 10,
        PDF_BADFORMAT       = 9,
        PDF_BADHANDLE       = 8,
        PDF_BADPTR          = 7,
        PDF_BADPATH         = 6,
        PDF_OUTOFRANGE      = 5,
        PDF_OUTOFMEMORY     = 4,
        PDF_DENIEDPERM      = 3,
        PDF_INVALIDUSE      = 2,
        PDF_AUTHFAILED      = 1,
        PDF_UNKNOWN         = 0,
    }
}
