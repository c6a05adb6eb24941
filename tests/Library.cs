/*
 * Base class for the test classes. xUnit builds one instance per test, so the constructor opens
 * the shared static library and Dispose closes it around each test, which is why parallel runs are
 * turned off for the whole assembly. The helpers create documents, round-trip them through memory,
 * build small PDFs by hand and name temporary files.
 */
using System;
using System.IO;
using System.Text;
using SX_PDF_LIB_NET;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SX_PDF_LIB_NET.Tests
{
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

        /// <summary>
        /// Saves to memory and loads the bytes into a second document in the same open library;
        /// sPass is handed to Load for password-protected output.
        /// </summary>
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

        protected static IDocument LoadPdf(params string[] objects)
        {
            string s = "%PDF-1.4\n", sXref = "";
            for (int i = 0; i < objects.Length; i++)
            {
                // Each xref entry is exactly 20 bytes and records the object's offset. That offset
                // is the current string length, because ASCII gives one byte per character.
                sXref += $"{s.Length:D10} 00000 n \n";
                s += $"{i + 1} 0 obj\n{objects[i]}\nendobj\n";
            }
            s += $"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n{sXref}trailer\n<</Size {objects.Length + 1}/Root 1 0 R>>\nstartxref\n{s.Length}\n%%EOF";
            IDocument pDoc = NewDocument();
            pDoc.Load(new MemoryStream(Encoding.ASCII.GetBytes(s)), null, null, null);
            return pDoc;
        }

        protected static string TempFile(string sExt)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + sExt);
        }
    }
}
