using System.IO;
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
            Assert.Equal(2ul, pCopy.Pages.Count);
            PDF_Size sSize = pCopy.Pages.GetSize(1);
            Assert.Equal(300, sSize.dWidth, 3);
            Assert.Equal(400, sSize.dHeight, 3);
            Assert.Equal("Two pages", pCopy.DocumentInfo.Title);
        }

        [Fact]
        public void DocumentsCollectionAddsFindsAndRemoves()
        {
            IDocuments pDocs = IPDFLibrary.GetDocuments();
            IDocument pFirst = pDocs.AddDocument();
            ulong iSecond = pDocs.Add();
            IDocument pSecond = pDocs.GetItem(iSecond);
            Assert.Equal(2ul, pDocs.Count);
            Assert.Equal(iSecond, pDocs.IndexOf(pSecond));
            pDocs.RemoveDocument(pFirst);
            Assert.Equal(0ul, pDocs.IndexOf(pSecond));
            PDFException e = Assert.Throws<PDFException>(() => pDocs.GetItem(5));
            Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, e.Type);
        }

        [Fact]
        public void CloseLibraryEndsItAndOpenStartsAfresh()
        {
            IPDFLibrary.GetDocuments().Add();
            IPDFLibrary.CloseLibrary();
            Assert.Null(IPDFLibrary.GetDocuments());
            IPDFLibrary.OpenLibrary();
            Assert.Equal(0ul, IPDFLibrary.GetDocuments().Count);
            Assert.NotNull(IPDFLibrary.GetRichEdit());
        }
    }
}
