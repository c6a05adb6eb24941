using System;
using System.IO;
using SX_PDF_LIB_NET;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SX_PDF_LIB_NET.Tests
{
    // Opens the library for a test and closes it after; the helpers the tests share.
    public abstract class Library : IDisposable
    {
        protected Library()
        {
            IPDFLibrary.OpenLibrary();
        }

        public void Dispose()
        {
            IPDFLibrary.CloseLibrary();
        }

        protected static IDocument NewDocument()
        {
            return IPDFLibrary.GetDocuments().AddDocument();
        }

        // Saves a document to memory and loads it into a new document.
        protected static IDocument Reload(IDocument pDoc, string sPass = null)
        {
            MemoryStream pStream = new MemoryStream();
            pDoc.Save(pStream, null, null);
            IDocument pCopy = NewDocument();
            pCopy.Load(new MemoryStream(pStream.ToArray()), sPass, null, null);
            return pCopy;
        }

        protected static byte[] Bytes(IDocument pDoc)
        {
            MemoryStream pStream = new MemoryStream();
            pDoc.Save(pStream, null, null);
            return pStream.ToArray();
        }

        protected static string TempFile(string sExt)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + sExt);
        }
    }
}
