// Stand-in for the native engine SX_PDF_LIB: form fields, FDF and signatures.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static IFormFields* FormFields(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static ulong AddControl(void* pPage, string sFieldName, PDF_CONTROL_TYPE eType) { throw new NotImplementedException(); }

        internal static void ResetFields(PdfDocument pDoc, PdfArray pFields, bool bExclude) { throw new NotImplementedException(); }

        internal static void ImportFDFData(PdfDocument pDoc, byte[] data) { throw new NotImplementedException(); }
    }
}
