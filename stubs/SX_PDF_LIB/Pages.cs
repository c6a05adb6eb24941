// Stand-in for the native engine SX_PDF_LIB: pages.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static void PrepareCombine(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static void Combine(IDocument* pDoc, IDocument* pSource, int eFlags) { throw new NotImplementedException(); }
    }
}
