/*
 * Opens the library and builds a document with two pages. It sets the document's title and saves
 * it to the temp folder. It then loads that file into a second document and prints its page count,
 * each page's size and its title. CloseLibrary sits in finally, so it runs even when a step
 * throws.
 */
using System;
using System.IO;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.Native;

class Program
{
    static void Main()
    {
        IPDFLibrary.OpenLibrary();
        try
        {
            IDocuments pDocs = IPDFLibrary.GetDocuments();
            IDocument pDoc = pDocs.AddDocument();
            pDoc.Pages.Add(612, 792);
            pDoc.Pages.Add(300, 400);
            pDoc.DocumentInfo.Title = "SX_PDF_LIB_NET example";
            string sPath = Path.Combine(Path.GetTempPath(), "sx_pdf_lib_net_example.pdf");
            // The two trailing arguments are passed as null.
            pDoc.Save(sPath, null, null);

            IDocument pCopy = pDocs.AddDocument();
            // The copy comes from the saved file rather than from pDoc, so the printed values are
            // what survived the round trip.
            pCopy.Load(sPath, null, null, null);
            Console.WriteLine("Saved to " + sPath);
            Console.WriteLine("Pages: " + pCopy.Pages.Count);
            // Indices are zero-based and printed plus one; Count is read again on each pass.
            for (ulong i = 0; i < pCopy.Pages.Count; i++)
            {
                PDF_Size sSize = pCopy.Pages.GetSize(i);
                Console.WriteLine("Page " + (i + 1) + ": " + sSize.dWidth + " x " + sSize.dHeight);
            }
            Console.WriteLine("Title: " + pCopy.DocumentInfo.Title);
        }
        finally
        {
            IPDFLibrary.CloseLibrary();
        }
    }
}
