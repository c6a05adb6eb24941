using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SX_PDF_LIB_NET;
using Xunit;

namespace SX_PDF_LIB_NET.Tests
{
    public class TextTests : Library
    {
        private sealed class Parser : IPlainText
        {
            internal string Got = "";
            internal int Stop = int.MaxValue;

            public bool NextSubString(string sText, PDF_PLAIN_TEXT_INFO eInfo)
            {
                Got += sText + (eInfo == PDF_PLAIN_TEXT_INFO.PDF_PLAIN_TEXT_INFO_NEWLINE ? "\n" : " ");
                return --Stop > 0;
            }
        }

        private static readonly string[] s_Lines = Enumerable.Range(1, 60).Select(i => "Line " + i + " of the text").ToArray();

        // A document with the 60 lines imported at 20 pt: 27 lines of 24 pt fit between the margins of a page.
        private static IDocument TextDocument(Action<IPDFConverter> pSetup = null)
        {
            IDocument pDoc = NewDocument();
            IPDFConverter pConv = pDoc.PDFConverter;
            pConv.TextFontSize = 20;
            pSetup?.Invoke(pConv);
            string sPath = TempFile(".txt");
            File.WriteAllLines(sPath, s_Lines);
            pConv.ImportText(sPath, 0, null);
            return pDoc;
        }

        private static void Fails(PDFExceptionType eType, Action pCall)
        {
            Assert.Equal(eType, Assert.Throws<PDFException>(pCall).Type);
        }

        private static string Text(IDocument pDoc, ulong iFirst, ulong iCount, string sDelimiter)
        {
            return string.Join(sDelimiter, Enumerable.Range((int)iFirst, (int)iCount).Select(i => pDoc.Pages.GetItem((ulong)i).GetPlainText("\n")));
        }

        [Fact]
        public void ImportedTextFillsPagesBeforeTheOnesThereAndReadsBack()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(300, 400);
            pDoc.PDFConverter.TextFontSize = 20;
            ulong iPages = pDoc.PDFConverter.ImportText(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Join("\r\n", s_Lines))), 0, null);
            Assert.Equal(3ul, iPages);
            Assert.Equal(4ul, pDoc.Pages.Count);
            Assert.Equal(300, pDoc.Pages.GetSize(3).dWidth, 3);
            Assert.Equal(string.Join("\n", s_Lines), Text(Reload(pDoc), 0, 3, "\n"));
        }

        [Fact]
        public void TwoColumnsHoldTwiceTheLines()
        {
            IDocument pDoc = TextDocument(c => { c.TextExtEnable = true; c.TextExtColumns = 2; });
            Assert.Equal(2ul, pDoc.Pages.Count);
            Assert.Equal(string.Join("\n", s_Lines), Text(pDoc, 0, 2, "\n"));
        }

        [Fact]
        public void PngAndTiffFramesBecomePagesOfTheirSizeAtTheDpi()
        {
            IDocument pDoc = NewDocument();
            IPDFConverter pConv = pDoc.PDFConverter;
            pConv.ImageHDPI = 144;
            pConv.ImageVDPI = 72;
            MemoryStream pPng = new MemoryStream();
            new Bitmap(200, 100).Save(pPng, ImageFormat.Png);
            Assert.Equal(1ul, pConv.ImportImage(new MemoryStream(pPng.ToArray()), 0, null));
            string sTiff = TempFile(".tif");
            File.WriteAllBytes(sTiff, Tiff(100, 50, 40, 80));
            Assert.Equal(2ul, pConv.ImportImage(sTiff, 9, null));
            double[] sizes = Enumerable.Range(0, 3).SelectMany(i => new[] { pDoc.Pages.GetSize((ulong)i).dWidth, pDoc.Pages.GetSize((ulong)i).dHeight }).ToArray();
            Assert.Equal(new double[] { 100, 100, 50, 50, 20, 80 }, sizes.Select(d => Math.Round(d, 3)));
            Fails(PDFExceptionType.PDF_BADFORMAT, () => pConv.ImportImage(new MemoryStream(new byte[10]), 0, null));
        }

        // An RGB TIFF of uncompressed frames, one per (width, height).
        private static byte[] Tiff(params int[] sizes)
        {
            MemoryStream pOut = new MemoryStream();
            BinaryWriter w = new BinaryWriter(pOut);
            w.Write(new byte[] { 73, 73, 42, 0, 8, 0, 0, 0 });
            for (int i = 0; i < sizes.Length; i += 2)
            {
                int iW = sizes[i], iH = sizes[i + 1], iBits = (int)pOut.Position + 114, iData = iBits + 6;
                int[] tags = { 256, iW, 257, iH, 258, iBits, 259, 1, 262, 2, 273, iData, 277, 3, 278, iH, 279, iW * iH * 3 };
                w.Write((short)9);
                for (int t = 0; t < tags.Length; t += 2)
                {
                    w.Write(new[] { (short)tags[t], (short)(tags[t] == 273 || tags[t] == 279 ? 4 : 3) }.SelectMany(BitConverter.GetBytes).ToArray());
                    w.Write(tags[t] == 258 ? 3 : 1);
                    w.Write(tags[t + 1]);
                }
                w.Write(i + 2 < sizes.Length ? iData + iW * iH * 3 : 0);
                w.Write(new byte[] { 8, 0, 8, 0, 8, 0 });
                w.Write(new byte[iW * iH * 3]);
            }
            return pOut.ToArray();
        }

        [Fact]
        public void ExportTextWritesThePageRangeWithTheSeparator()
        {
            IDocument pDoc = TextDocument();
            IPDFConverter pConv = pDoc.PDFConverter;
            pConv.TextSeparator = "<page>";
            pConv.TextLineBreak = "\n";
            string sPath = TempFile(".txt");
            pConv.ExportText(sPath, 1, 2, null);
            Assert.Equal(Text(pDoc, 1, 2, "<page>"), File.ReadAllText(sPath));
            Assert.StartsWith("Line 28 of the text\nLine 29", Text(pDoc, 1, 2, "<page>"));
            Fails(PDFExceptionType.PDF_OUTOFRANGE, () => pConv.ExportText(sPath, 2, 2, null));
        }

        [Fact]
        public void ParserGetsTheWordsWithNewLinesAndStopsWhenItSays()
        {
            IPage pPage = TextDocument().Pages.GetItem(0);
            Parser pAll = new Parser();
            pPage.GetPlainText(pAll);
            Assert.Equal(string.Join("\n", s_Lines.Take(27)) + "\n", pAll.Got);
            Parser pFew = new Parser { Stop = 6 };
            pPage.GetPlainText(pFew);
            Assert.Equal("Line 1 of the text\nLine ", pFew.Got);
        }

        [Fact]
        public void TextSelectionQuadsBoxAndPointRules()
        {
            IPage pPage = TextDocument(c => c.TextAlignment = PDF_TEXTALIGN.PDF_TEXTALIGN_RIGHT).Pages.GetItem(0);
            ISelection pSel = pPage.GetSelection("found");
            pPage.GetTextSelection(pSel, 0, 4, false);
            Assert.Equal(4ul, pSel.QuadCount);
            pPage.GetTextSelection(pSel, 5, 25, true);    // "1 of the text\nLine 2" spans two lines
            Assert.Equal(2ul, pSel.QuadCount);
            PDF_Rect sBox = pSel.GetSelectionBox();
            Assert.Equal(540, sBox.dRight, 0);    // right aligned at the right margin
            Assert.True(pSel.PtInSelection(sBox.dRight - 1, sBox.dTop - 1));
            Assert.False(pSel.PtInSelection(sBox.dLeft - 1, sBox.dTop - 1));
            Assert.Equal(2ul, pPage.GetSelection("found").QuadCount);

            ISelection pOther = pPage.GetSelection("other");
            pOther.InsertSelection(0, pSel, 1, 1);
            pOther.InsertQuad(0, new PDF_Quad());
            pOther.RemoveQuad(0);
            PDF_Quad sQuad = new PDF_Quad();
            pOther.GetQuad(0, ref sQuad);
            PDF_Quad sSecond = new PDF_Quad();
            pSel.GetQuad(1, ref sSecond);
            Assert.Equal(sSecond, sQuad);
            Fails(PDFExceptionType.PDF_OUTOFRANGE, () => pOther.SetQuad(1, sQuad));
            Fails(PDFExceptionType.PDF_OUTOFRANGE, () => pPage.GetTextSelection(pOther, 0, 100000, true));
        }

        [Fact]
        public void HtmlImportReadsLocalFilesOnly()
        {
            IDocument pDoc = NewDocument();
            string sPath = TempFile(".html");
            File.WriteAllText(sPath, "<html><head><style>p { }</style></head><body><p>First &amp; <b>bold</b></p><p>Second</p></body></html>");
            Assert.Equal(1ul, pDoc.PDFConverter.ImportHTML(new Uri(sPath).AbsoluteUri, 0, null, null));
            Assert.Equal("First & bold\nSecond", pDoc.Pages.GetItem(0).GetPlainText("\n"));
            Fails(PDFExceptionType.PDF_BADPATH, () => pDoc.PDFConverter.ImportHTML("http://example.com/", 0, null, null));
        }
    }
}
