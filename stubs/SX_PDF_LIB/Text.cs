// Stand-in for the native engine SX_PDF_LIB: page text, selections and the converter.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static IPDFConverter* Converter(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static string PlainText(IPage* pPage, string sDelimiter) { throw new NotImplementedException(); }

        internal static void PlainText(IPage* pPage, CNPDFPlainTextWrapper* pParser) { throw new NotImplementedException(); }

        internal static void TextSelection(IPage* pPage, ISelection* pSelection, ulong uBeginTextIndex, ulong uEndTextIndex, bool bMergeQuads) { throw new NotImplementedException(); }

        internal static ISelection* Selection(IPage* pPage, string sName) { throw new NotImplementedException(); }

        internal static ISelection* NamedSelection(IPages* pPages, string sName) { throw new NotImplementedException(); }

        internal static ISelection* QuadSelection(void* pOwner) { throw new NotImplementedException(); }
    }
}
