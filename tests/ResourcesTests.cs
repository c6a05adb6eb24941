using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using Xunit;
using Pig = UglyToad.PdfPig.PdfDocument;

namespace SX_PDF_LIB_NET.Tests
{
    public class ResourcesTests : Library
    {
        private static IPage NewPage(IDocument pDoc)
        {
            pDoc.Pages.Add(300, 200);
            return pDoc.Pages.GetItem(pDoc.Pages.Count - 1);
        }

        private static Bitmap Red()
        {
            Bitmap pBitmap = new Bitmap(40, 30);
            using (Graphics g = Graphics.FromImage(pBitmap)) g.Clear(Color.Red);
            return pBitmap;
        }

        private static void Fails(PDFExceptionType eType, System.Action pAction)
        {
            Assert.Equal(eType, Assert.Throws<PDFException>(pAction).Type);
        }

        [Fact]
        public void LayerInHiddenGroupIsSavedHidden()
        {
            IDocument pDoc = NewDocument();
            ILayer pLayer = NewPage(pDoc).Layers.AddLayer();
            pLayer.LayerGroup = pDoc.LayerGroups.GetItem(pDoc.LayerGroups.Add("Notes", false));
            byte[] data = Bytes(pDoc);
            IDocument pCopy = NewDocument();
            pCopy.Load(new MemoryStream(data), null, null, null);
            Assert.False(pCopy.LayerGroups.GetItem(0).Visible);
            Assert.Equal("Notes", pCopy.LayerGroups.GetItem(0).Name);
            using (Pig pPig = Pig.Open(data)) Assert.Contains("Notes", pPig.GetPage(1).GetOptionalContents().Keys);
        }

        [Fact]
        public void RemovedGroupDropsItsMarksAndWithContentWhatItMarks()
        {
            IDocument pDoc = NewDocument();
            IPage pPage = NewPage(pDoc);
            foreach (string sName in new[] { "Kept", "Dropped" })
            {
                pPage.Layers.AddLayer().LayerGroup = pDoc.LayerGroups.GetItem(pDoc.LayerGroups.Add(sName, true));
            }
            pDoc.LayerGroups.Remove(1, true);
            pDoc.LayerGroups.Remove(0, false);
            using (Pig pPig = Pig.Open(Bytes(pDoc)))
            {
                string[] ops = pPig.GetPage(1).Operations.Select(o => o.Operator).ToArray();
                Assert.Equal(1, ops.Count(o => o == "Do"));
                Assert.DoesNotContain("BDC", ops);
            }
        }

        [Fact]
        public void PictureShowsInImagesWithItsSize()
        {
            IDocument pDoc = NewDocument();
            IPictures pPictures = NewPage(pDoc).Pictures;
            IPicture pPicture = pPictures.GetItem(pPictures.Add(Red()));
            Assert.Equal(1ul, pDoc.Images.Count);
            Assert.Equal(40ul, pDoc.Images.GetItem(0).Width);
            Assert.Equal(30ul, pDoc.Images.GetItem(0).Height);
            Assert.Equal(170, pPicture.RectArea.dBottom);
            Assert.Equal(Color.Red.ToArgb(), pPicture.Image.Bitmap.GetPixel(5, 5).ToArgb());
        }

        [Fact]
        public void PicturesMoveAndRemoveAndImagesTakeTheFormatSet()
        {
            IDocument pDoc = NewDocument();
            IPictures pPictures = NewPage(pDoc).Pictures;
            pDoc.Images.Format = new PDF_ImageFormat { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG, iQuality = 90 };
            pPictures.Add(Red());
            pPictures.GetItem(0).RectArea = new PDF_Rect { dLeft = 5, dBottom = 5, dRight = 85, dTop = 65 };
            IPicture pPicture = Reload(pDoc).Pages.GetItem(0).Pictures.GetItem(0);
            Assert.Equal(85, pPicture.RectArea.dRight);
            IImageItem pImage = pPicture.Image;
            Assert.Equal(PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG, pImage.Format.eFormat);
            pImage.Format = new PDF_ImageFormat { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ZIP };
            Assert.Equal(PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ZIP, pImage.Format.eFormat);
            Assert.True(pImage.Bitmap.GetPixel(20, 15).R > 200);
            pPictures.Remove(0);
            Assert.Equal(0ul, pPictures.Count);
            Fails(PDFExceptionType.PDF_OUTOFRANGE, () => pPictures.GetItem(0));
        }

        [Fact]
        public void EmbeddedFileGivesItsBytesBackAfterReload()
        {
            IDocument pDoc = NewDocument();
            NewPage(pDoc);
            IEmbFile pFile = pDoc.EmbFiles.GetItem(pDoc.EmbFiles.Add());
            pFile.Name = "a.txt";
            pFile.SetData(new MemoryStream(new byte[] { 1, 2, 3 }));
            IEmbFiles pFiles = Reload(pDoc).EmbFiles;
            MemoryStream pData = new MemoryStream();
            pFiles.GetItem(0).GetData(pData);
            Assert.Equal(new byte[] { 1, 2, 3 }, pData.ToArray());
            Assert.Equal("a.txt", pFiles.GetItem(0).Name);
            Assert.Equal(3ul, pFiles.GetItem(0).Size);
            pFiles.Remove(0);
            Fails(PDFExceptionType.PDF_OUTOFRANGE, () => pFiles.GetItem(0));
        }

        [Fact]
        public void FontsOfDocumentWithTextAreListedWithTheirFace()
        {
            PdfSharp.Pdf.PdfDocument pPdf = new PdfSharp.Pdf.PdfDocument();
            using (XGraphics g = XGraphics.FromPdfPage(pPdf.AddPage())) g.DrawString("Hello", new XFont("DejaVu Sans", 12), XBrushes.Black, 50, 50);
            MemoryStream pStream = new MemoryStream();
            pPdf.Save(pStream);
            IDocument pDoc = NewDocument();
            pDoc.Load(new MemoryStream(pStream.ToArray()), null, null, null);
            Assert.Equal(1ul, pDoc.Fonts.Count);
            IFontItem pFont = pDoc.Fonts.GetItem(0);
            Assert.Equal("DejaVu Sans", pFont.FontFace);
            Assert.True(pFont.Embedded && pFont.EmbeddedOnly);
            GdiInterop.LOGFONT sFont = pFont.GetWinLogFont();
            sFont.lfWeight = 700;
            pFont.SetWinLogFont(sFont);
            Assert.Equal("DejaVu Sans,Bold", pFont.FontFace);
            Assert.Equal(700, pFont.GetWinLogFont().lfWeight);
            Fails(PDFExceptionType.PDF_BADPATH, () => pFont.SetFontFile("/no/such.ttf"));
        }

        [Fact]
        public void PrinterAddsPagesOfTheSizeAskedWithWhatWasDrawn()
        {
            IDocument pDoc = NewDocument();
            NewPage(pDoc);
            IPDFPrinter pPrinter = pDoc.PDFPrinter;
            pPrinter.StartDoc();
            for (int i = 0; i < 2; i++)
            {
                Graphics g = pPrinter.StartGdiplusPage(200, 100);
                g.FillRectangle(Brushes.Blue, 10, 10, 80, 40);
                g.DrawString("Printed", new Font("DejaVu Sans", 20), Brushes.Black, 100, 10);
                pPrinter.EndPage(null);
            }
            pPrinter.EndDoc();
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            using (Pig pPig = Pig.Open(sPath)) Assert.Equal(new[] { 300.0, 200, 200 }, pPig.GetPages().Select(p => p.Width));
            Process.Start("pdftoppm", "-png -r 20 " + sPath + " " + sPath).WaitForExit();
            for (int i = 2; i <= 3; i++)
            {
                using (Bitmap pPage = new Bitmap(sPath + "-" + i + ".png"))
                {
                    Color c = pPage.GetPixel(14, 8);
                    Assert.True(c.B > 200 && c.R < 60, c.ToString());
                    Assert.Contains(Enumerable.Range(30, 20).Select(x => pPage.GetPixel(x, 5).GetBrightness()), b => b < 0.6);
                }
            }
        }

        [Fact]
        public void PrinterNeedsAPageStartedAndTheDocumentNotEnded()
        {
            IPDFPrinter pPrinter = NewDocument().PDFPrinter;
            pPrinter.StartDoc();
            Fails(PDFExceptionType.PDF_INVALIDUSE, () => pPrinter.EndPage(null));
            pPrinter.EndDoc();
            Fails(PDFExceptionType.PDF_INVALIDUSE, () => pPrinter.StartGdiplusPage(100, 100));
        }
    }
}
