/*
 * Checks that a saved file reloads with its pages and title, and how the document collection
 * indexes, removes and resets across a close and reopen.
 */
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.Native;
using Xunit;

namespace SX_PDF_LIB_NET.Tests
{
    public class LibraryTests : Library
    {
        [Fact]
        public void SavedDocumentLoadsWithItsPagesAndTitle()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(612, 792);
            pDoc.Pages.Add(300, 400);
            pDoc.DocumentInfo.Title = "Two pages";
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            IDocument pCopy = NewDocument();
            pCopy.Load(sPath, null, null, null);
            PDF_Size sSize = pCopy.Pages.GetSize(1);
            Assert.Equal(new double[] { 2, 300, 400 }, new[] { (double)pCopy.Pages.Count, sSize.dWidth, sSize.dHeight });
            Assert.Equal("Two pages", pCopy.DocumentInfo.Title);
        }

        [Fact]
        public void DocumentsAreFoundAndRemovedAndCloseStartsAfresh()
        {
            IDocuments pDocs = IPDFLibrary.GetDocuments();
            IDocument pFirst = pDocs.AddDocument();
            IDocument pSecond = pDocs.GetItem(pDocs.Add());
            pDocs.RemoveDocument(pFirst);
            // Removing the first document shifts the second down to index 0.
            Assert.Equal(0ul, pDocs.IndexOf(pSecond));
            Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(() => pDocs.GetItem(5)).Type);
            IPDFLibrary.CloseLibrary();
            Assert.Null(IPDFLibrary.GetDocuments());
            // Reopening keeps the base class's Dispose, which closes again, paired with an open
            // library; a fresh open starts with no documents.
            IPDFLibrary.OpenLibrary();
            Assert.Equal(0ul, IPDFLibrary.GetDocuments().Count);
            Assert.True(Module1.InitializeLock() && Module1.EnterLock() && Module1.ExitLock());
        }
    }
}
