// Stand-in for the native engine SX_PDF_LIB: layer groups, layers, images, fonts, pictures,
// embedded files and the PDF printer.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static IImages* Images(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static IFonts* Fonts(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static ILayerGroups* LayerGroups(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static IEmbFiles* EmbFiles(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static IPDFPrinter* Printer(IDocument* pDoc) { throw new NotImplementedException(); }
    }
}
