using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.IO;
using SX_PDF_LIB_NET.Native;
using Xunit;
using Pig = UglyToad.PdfPig.PdfDocument;
using A = SX_PDF_LIB_NET.PDF_ANNOTATION_TYPE;
using R = SX_PDF_LIB_NET.PDF_ROTATION_ANGLE;
using S = SX_PDF_LIB_NET.PDF_LABEL_STYLE;

namespace SX_PDF_LIB_NET.Tests
{
    public class PagesTests : Library
    {
        // 200 x 100: the text, an unused font name, a link, a note
        private static IDocument TextPdf(string sText)
        {
            var pPdf = new PdfSharp.Pdf.PdfDocument();
            var pPage = pPdf.AddPage();
            pPage.MediaBox = new PdfRectangle(new XRect(0, 0, 200, 100));
            using (XGraphics g = XGraphics.FromPdfPage(pPage))
            {
                g.DrawString(sText, new XFont("DejaVu Sans", 12), XBrushes.Black, 20, 50);
            }
            var pFonts = pPage.Resources.Elements.GetDictionary("/Font").Elements;
            pFonts["/Unused"] = pFonts.Values.First();
            var sRect = new PdfRectangle(new XRect(0, 0, 10, 10));
            pPage.AddWebLink(sRect, "http://a.b");
            pPage.Annotations.Add(new PdfTextAnnotation { Contents = "note", Rectangle = sRect });
            var pStream = new MemoryStream();
            pPdf.Save(pStream, false);
            pStream.Position = 0;
            IDocument pDoc = NewDocument();
            pDoc.Load(pStream, null, null, null);
            return pDoc;
        }

        private static void Fails(Action pAction, PDFExceptionType eType = PDFExceptionType.PDF_OUTOFRANGE)
        {
            Assert.Equal(eType, Assert.Throws<PDFException>(pAction).Type);
        }

        [Fact]
        public void MovedRemovedCopiedRotatedLabelledPagesSurviveSave()
        {
            IDocument pDoc = NewDocument(), pOther = NewDocument();
            IPages pPages = pDoc.Pages;
            new[] { 100.0, 300, 500, 50 }.ToList().ForEach(d => pPages.Add(d, d + 1));
            pPages.Move(2, 0);
            Assert.Equal(3ul, pPages.Move(0, 4));
            pPages.Remove(2);
            pOther.Pages.Add(10, 10);
            pOther.Pages.Copy(0, pPages.GetItem(2), A.PDF_ANNOTATION_NONE, null);
            pPages.GetItem(1).Orientation = R.PDF_ROTATION_ANGLE_90;
            var sRoman = new PDF_PageLabel { eStyle = S.PDF_LABEL_STYLE_LOWERCASE_ROMAN };
            var sAppendix = new PDF_PageLabel { eStyle = S.PDF_LABEL_STYLE_DECIMAL, sPrefix = "A-" };
            pPages.SetLabelInfo(0, 1, ref sRoman);
            pPages.SetLabelInfo(2, 2, ref sAppendix);

            IPages pCopy = Reload(pDoc).Pages, pOtherCopy = Reload(pOther).Pages;
            Assert.Equal(new[] { 101.0, 301, 501 }, new ulong[] { 0, 1, 2 }.Select(i => pCopy.GetSize(i).dHeight));
            Assert.Equal(R.PDF_ROTATION_ANGLE_90, pCopy.GetOrientation(1));
            Assert.Equal(new[] { "i", "ii", "A-1" }, new ulong[] { 0, 1, 2 }.Select(pCopy.GetLabel));
            Assert.Equal(new[] { 500.0, 10 }, new ulong[] { 0, 1 }.Select(i => pOtherCopy.GetSize(i).dWidth));
        }

        [Fact]
        public void MergesKeepBothContentsWherePlaced()
        {
            IDocument pBack = TextPdf("Back"), pFront = TextPdf("Front");
            var sPos = new PDF_Pos { dX = 50 };
            pBack.Pages.Merge(0, pFront.Pages.GetItem(0), ref sPos, 0.5, R.PDF_ROTATION_ANGLE_90, A.PDF_ANNOTATION_LINK, null, null);
            pBack.Pages.MergeToBack(0, pFront.Pages.GetItem(0), ref sPos, 1, R.PDF_ROTATION_ANGLE_0, A.PDF_ANNOTATION_NONE, null, null);

            var pPage = Pig.Open(Bytes(pBack)).GetPage(1);
            Assert.Equal("FrontBackFront", string.Concat(pPage.Letters.Select(l => l.Value)));
            Assert.Equal("(x:75, y:90)", pPage.Letters[9].Location.ToString());
            Assert.Equal(new[] { "Link", "Text", "Link" }, pPage.GetAnnotations().Select(a => a.Type.ToString()));
        }

        [Fact]
        public void ContentIsScaledMovedAndCompacted()
        {
            IDocument pDoc = TextPdf("F");
            IPage pPage = pDoc.Pages.GetItem(0);
            pPage.ScaleContent(new PDF_Size { dWidth = 2, dHeight = 2 });
            pPage.MoveOrigin(new PDF_Size { dWidth = 10, dHeight = 0 });
            pPage.Compact(false);

            byte[] data = Bytes(pDoc);
            var pSaved = PdfReader.Open(new MemoryStream(data)).Pages[0];
            Assert.Single(pSaved.Contents.Elements);
            Assert.Single(pSaved.Resources.Elements.GetDictionary("/Font").Elements);
            Assert.Equal(50, Pig.Open(data).GetPage(1).Letters[0].Location.X, 3);
        }

        [Fact]
        public void CopyAndCombineTakeOnlyTheChosenAnnotations()
        {
            IDocument pSource = TextPdf("Source"), pDoc = NewDocument();
            pDoc.Pages.Copy(0, pSource.Pages.GetItem(0), A.PDF_ANNOTATION_COMMENT, null);
            pDoc.PrepareCombine();
            pDoc.Combine(pSource, (int)A.PDF_ANNOTATION_LINK);

            Pig pPdf = Pig.Open(Bytes(pDoc));
            Assert.Equal(new[] { "Text" }, pPdf.GetPage(1).GetAnnotations().Select(a => a.Type.ToString()));
            Assert.Equal(new[] { "Link" }, pPdf.GetPage(2).GetAnnotations().Select(a => a.Type.ToString()));
            Assert.Contains("Source", pPdf.GetPage(2).Text);
        }

        [Fact]
        public void LabelStylesAndTheNextPageKeepsItsNumber()
        {
            IPages pPages = NewDocument().Pages;
            Enumerable.Range(0, 6).ToList().ForEach(i => pPages.Add(10, 10));
            var sLetters = new PDF_PageLabel { eStyle = S.PDF_LABEL_STYLE_UPPERCASE, iFirstNumber = 26 };
            var sRoman = new PDF_PageLabel { eStyle = S.PDF_LABEL_STYLE_UPPERCASE_ROMAN, iFirstNumber = 1994 };
            pPages.SetLabelInfo(1, 2, ref sLetters);
            pPages.SetLabelInfo(4, 4, ref sRoman);
            Assert.Equal(new[] { "1", "Z", "AA", "4", "MCMXCIV", "6" }, Enumerable.Range(0, 6).Select(i => pPages.GetLabel((ulong)i)));
            Assert.Equal(26ul, pPages.GetLabelInfo(2, out ulong iFrom).iFirstNumber);
            Assert.Equal(1ul, iFrom);
            Fails(() => pPages.SetLabelInfo(3, 6, ref sRoman));
            Fails(() => pPages.Move(0, 7));
        }

        [Fact]
        public void DrawAndThumbnailsPaintPagesOfTheirSize()
        {
            IPages pPages = NewDocument().Pages;
            pPages.Add(72, 36);
            var sThumb = new PDF_PageThumb { iWidth = 30, iHeight = 40 };
            pPages.SetThumbInfo(0, 0, ref sThumb);
            Assert.Equal(new Size(30, 40), pPages.GetThumb(0, true).Size);
            pPages.ImageInterpolation = PDF_IMAGE_INTERPOLATION.PDF_IMAGE_INTERPOLATION_HIGH;
            var pBitmap = new Bitmap(200, 200);
            var g = Graphics.FromImage(pBitmap);
            g.Clear(Color.Black);
            var sPos = new PDF_Pos { dX = 10, dY = 10 };
            pPages.Draw(0, g, ref sPos, 1, R.PDF_ROTATION_ANGLE_90, A.PDF_ANNOTATION_NONE);
            Assert.Equal(InterpolationMode.HighQualityBicubic, g.InterpolationMode);
            Assert.Equal(-1, pBitmap.GetPixel(20, 80).ToArgb());
            Assert.NotEqual(-1, pBitmap.GetPixel(80, 20).ToArgb());
        }

        [Fact]
        public void MetafileBecomesAPageOfItsSizeAndABadHandleFails()
        {
            var pEmf = new MemoryStream(); // an EMF of 52.91 x 26.45 mm
            var w = new BinaryWriter(pEmf);
            new[] { 1, 88, 0, 0, 199, 99, 0, 0, 5291, 2645, 0x464D4520, 0x10000, 108, 2, 1, 0, 0, 0, 1024, 768, 270, 203, 14, 20, 0, 16, 20 }.ToList().ForEach(w.Write);
            pEmf.Position = 0;
            var pMetafile = new System.Drawing.Imaging.Metafile(pEmf);
            IPages pPages = NewDocument().Pages;
            pPages.Add(pMetafile, null);
            pPages.InsertEnh(0, pMetafile.GetHenhmetafile(), null);
            Assert.InRange(pPages.GetSize(1).dWidth, 148, 153);
            Assert.Equal(pPages.GetSize(1).dHeight, pPages.GetSize(0).dHeight);
            Fails(() => pPages.Insert(0, new IntPtr(12345), null), PDFExceptionType.PDF_BADHANDLE);
        }
    }
}
