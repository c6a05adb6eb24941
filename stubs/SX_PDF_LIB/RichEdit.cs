// Stand-in for the native engine SX_PDF_LIB: the RichEdit objects.
namespace SX_PDF_LIB.RichEdit
{
    internal sealed class Factory
    {
    }
}
