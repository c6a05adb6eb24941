/*
 * Tests the converter's text and image import and export, and text selections on a page. The class
 * itself serves as the IPlainText sink for GetPlainText, collecting what it receives in m_sGot.
 * TextDocument adds a 300 by 400 page, sets a 20-point font plus options specific to each test,
 * imports sixty numbered lines at index 0 and checks how many pages were produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SX_PDF_LIB_NET.Tests;

public class TextTests : Library, IPlainText
{
    private string m_sGot = "";

    /// <summary>
    /// Appends each piece with a newline or space and returns false once 40 characters are
    /// collected. Lines of 19 characters reach 38 after two, so the third, at 57, is the last one
    /// taken.
    /// </summary>
    public bool NextSubString(string sText, PDF_PLAIN_TEXT_INFO eInfo)
    {
        m_sGot += sText + (eInfo == PDF_PLAIN_TEXT_INFO.PDF_PLAIN_TEXT_INFO_NEWLINE ? "\n" : " ");
        return m_sGot.Length < 40;
    }

    private static readonly string[] s_Lines = Enumerable.Range(1, 60).Select(i => $"Line {i} of the text").ToArray();

    private static IDocument TextDocument(ulong iPages, Action<IPDFConverter> pSetup)
    {
        IDocument pDoc = NewDocument();
        pDoc.Pages.Add(300, 400);
        pDoc.PDFConverter.TextFontSize = 20;
        pSetup(pDoc.PDFConverter);
        string sPath = TempFile(".txt");
        File.WriteAllLines(sPath, s_Lines);
        Assert.Equal(iPages, pDoc.PDFConverter.ImportText(sPath, 0, null));
        return pDoc;
    }

    [Fact]
    public void TextFillsColumnPagesAndExports()
    {
        // Imported pages go before the starting page, so pages 0 and 1 are 700 wide and page 2 is
        // the original 300.
        IDocument pDoc = Reload(TextDocument(2, c => { c.PageWidth = 700; c.TextExtEnable = true; c.TextExtColumns = 2; }));
        Assert.Equal((3ul, 700.0, 300.0), (pDoc.Pages.Count, pDoc.Pages.GetSize(0).dWidth, pDoc.Pages.GetSize(2).dWidth));
        pDoc.PDFConverter.TextSeparator = "<page>";
        string sPath = TempFile(".txt");
        // Here the arguments after the path act as first page and count. 0 and 2 cover the
        // imported pages, the first holding 54 lines, while 2 and 2 reach past the last page.
        pDoc.PDFConverter.ExportText(sPath, 0, 2, null);
        Assert.Equal(string.Join("\r\n", s_Lines.Take(54)) + "<page>" + string.Join("\r\n", s_Lines.Skip(54)), File.ReadAllText(sPath));
        Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(() => pDoc.PDFConverter.ExportText(sPath, 2, 2, null)).Type);
        pDoc.Pages.GetItem(0).GetPlainText(this);
        Assert.Equal(string.Join("\n", s_Lines.Take(3)) + "\n", m_sGot);
    }

    [Fact]
    public void TiffFramesBecomePagesOfTheirSizeAtTheDpi()
    {
        IDocument pDoc = NewDocument();
        pDoc.PDFConverter.ImageHDPI = 144;
        // Widths use the 144 DPI set above and heights match 96 pixels per inch: 100 by 48 pixels
        // give 50 by 36 points, 40 by 96 give 20 by 72, and the PNG's 72 by 36 give 36 by 27.
        Assert.Equal(2ul, pDoc.PDFConverter.ImportImage(new MemoryStream(Tiff(100, 48, 40, 96)), 9, null));
        string sPng = TempFile(".png");
        new System.Drawing.Bitmap(72, 36).Save(sPng, System.Drawing.Imaging.ImageFormat.Png);
        Assert.Equal(1ul, pDoc.PDFConverter.ImportImage(sPng, 9, null));
        Assert.Equal(new double[] { 50, 36, 20, 72, 36, 27 }, new ulong[] { 0, 1, 2 }.Select(pDoc.Pages.GetSize).SelectMany(s => new[] { Math.Round(s.dWidth), Math.Round(s.dHeight) }));
        Assert.Equal(PDFExceptionType.PDF_BADFORMAT, Assert.Throws<PDFException>(() => pDoc.PDFConverter.ImportImage(new MemoryStream(new byte[] { 1, 2, 3 }), 0, null)).Type);
        pDoc.Pages.GetItem(0).Orientation = PDF_ROTATION_ANGLE.PDF_ROTATION_ANGLE_90;
        MemoryStream pImage = new();
        pDoc.PDFConverter.ExportImage(pImage, 0, 1, null);
        // The 90 degree turn makes page 0 36 points wide and 50 tall, exported as 72 by about 66
        // pixels at those densities.
        Assert.Equal(new System.Drawing.Size(72, 66), new System.Drawing.Bitmap(pImage).Size);
    }

    /// <summary>
    /// Builds a multi-frame TIFF from width and height pairs, each frame an uncompressed strip of
    /// zeros at 3 bytes per pixel.
    /// </summary>
    private static byte[] Tiff(params int[] sizes)
    {
        List<int> v = new() { 0x002A4949, 10 };
        for (int i = 0; i < sizes.Length; i += 2)
        {
            // The directory count sits two bytes into the int added next. Its seven 12-byte
            // entries and the next-frame offset end 92 bytes after that int's start, which is
            // where the pixel data begins.
            int iData = v.Count * 4 + 92, iBytes = sizes[i] * sizes[i + 1] * 3;
            v.Add(7 << 16);
            // Each tag is paired with type 4 in its upper half and a count of 1, followed by its
            // value.
            v.AddRange(new[] { 256, sizes[i], 257, sizes[i + 1], 258, 8, 262, 2, 273, iData, 277, 3, 279, iBytes }.SelectMany((x, k) => k % 2 == 0 ? new[] { x | 4 << 16, 1 } : new[] { x }));
            // The next frame's directory starts two bytes into the int that follows this frame's
            // data; both sizes used here give data lengths divisible by 4.
            v.Add(i + 2 < sizes.Length ? iData + iBytes + 2 : 0);
            v.AddRange(new int[iBytes / 4]);
        }
        return v.SelectMany(BitConverter.GetBytes).ToArray();
    }

    [Fact]
    public void TextSelectionQuadsBoxAndPointRules()
    {
        IPage pPage = TextDocument(3, c => c.TextAlignment = PDF_TEXTALIGN.PDF_TEXTALIGN_RIGHT).Pages.GetItem(0);
        ISelection pSel = pPage.GetSelection("found");
        pPage.GetTextSelection(pSel, 0, 4, false);
        Assert.Equal(4ul, pSel.QuadCount);
        // The second call leaves 2 quads, which GetSelection with the same name also reports.
        pPage.GetTextSelection(pSel, 5, 25, true);
        PDF_Rect sBox = pSel.GetSelectionBox();
        Assert.Equal((2ul, 540.0), (pPage.GetSelection("found").QuadCount, Math.Round(sBox.dRight)));
        // The right-aligned text ends at 540, so a point just inside the right edge is selected
        // and a point left of the box is not.
        Assert.Equal((true, false), (pSel.PtInSelection(539, sBox.dTop - 1), pSel.PtInSelection(sBox.dLeft - 1, sBox.dTop - 1)));
        // Copies quad 1 to the front, so the quads read 1, 0, 1 and the first equals the last.
        pSel.InsertSelection(0, pSel, 1, 1);
        PDF_Quad sFirst = new(), sLast = new();
        pSel.GetQuad(0, ref sFirst);
        pSel.GetQuad(2, ref sLast);
        Assert.Equal(sLast, sFirst);
        Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(() => pPage.GetTextSelection(pSel, 0, 99999, true)).Type);
    }
}
