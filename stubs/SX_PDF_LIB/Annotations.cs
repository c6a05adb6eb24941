// Stand-in for the native engine SX_PDF_LIB: annotations and their canvas.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static IPDFCanvas* Canvas(void* pOwner) { throw new NotImplementedException(); }
    }
}
