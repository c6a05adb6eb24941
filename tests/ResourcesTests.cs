/*
 * Tests document resources: layer groups, the images behind page pictures, embedded files, fonts
 * and the GDI printer that adds pages. Each test builds content through the library, then checks
 * it after a reload, in PdfPig's view of the saved bytes, or in a rendered bitmap.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Pig = UglyToad.PdfPig.PdfDocument;

namespace SX_PDF_LIB_NET.Tests;

public class ResourcesTests : Library
{
    private static IPage NewPage(IDocument pDoc)
    {
        return pDoc.Pages.GetItem(pDoc.Pages.Add(300, 200));
    }

    [Fact]
    public void HiddenLayerGroupIsSavedAndRemoveDropsIt()
    {
        IDocument pDoc = NewDocument();
        IPage pPage = NewPage(pDoc);
        foreach (string sName in new[] { "Notes", "Kept", "Dropped" })
        {
            // Each layer gets its own group, and only "Notes" is created hidden.
            pPage.Layers.AddLayer().LayerGroup = pDoc.LayerGroups.GetItem(pDoc.LayerGroups.Add(sName, sName != "Notes"));
        }
        Assert.False(Reload(pDoc).LayerGroups.GetItem(0).Visible);
        // As the counts below show, removing with true drops the group and its drawing, while
        // false drops the group but keeps the drawing unmarked. Two Do operators remain, and only
        // Notes keeps a BDC.
        pDoc.LayerGroups.Remove(2, true);
        pDoc.LayerGroups.Remove(1, false);
        using Pig pPig = Pig.Open(Bytes(pDoc));
        string[] ops = pPig.GetPage(1).Operations.Select(o => o.Operator).ToArray();
        Assert.Equal(("Notes", 2, 1), (string.Join(",", pPig.GetPage(1).GetOptionalContents().Keys), ops.Count(o => o == "Do"), ops.Count(o => o == "BDC")));
    }

    [Fact]
    public void PictureIsAnImageInItsFormat()
    {
        IDocument pDoc = NewDocument();
        IPictures pPictures = NewPage(pDoc).Pictures;
        Bitmap pRed = new(40, 30);
        Graphics.FromImage(pRed).Clear(Color.Red);
        // The format is set before the picture is added, so the picture is stored as a quality-15
        // JPEG.
        pDoc.Images.Format = new() { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG, iQuality = 15 };
        pPictures.Add(pRed);
        IImageItem pImage = Reload(pDoc).Images.GetItem(0);
        Assert.Equal("40 30 PDF_IMAGE_FORMAT_JPG 15", pImage.Width + " " + pImage.Height + " " + pImage.Format.eFormat + " " + pImage.Format.iQuality);
        pImage.Format = new() { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ZIP };
        // The threshold leaves room for JPEG loss in the red.
        Assert.True(pImage.Bitmap.GetPixel(20, 15).R > 200);
        // Removing the page's only picture also removes the now unused image, so the saved bytes
        // hold no /Image.
        pPictures.Remove(0);
        Assert.Equal((0ul, 0ul, false), (pPictures.Count, pDoc.Images.Count, Encoding.ASCII.GetString(Bytes(pDoc)).Contains("/Image")));
    }

    [Fact]
    public void EmbeddedFileGivesItsBytesBack()
    {
        IDocument pDoc = NewDocument();
        NewPage(pDoc);
        IEmbFile pFile = pDoc.EmbFiles.GetItem(pDoc.EmbFiles.Add());
        pFile.Name = "a.txt";
        pFile.SetData(new MemoryStream(new byte[] { 1, 2, 3 }));
        pFile = Reload(pDoc).EmbFiles.GetItem(0);
        MemoryStream pData = new();
        pFile.GetData(pData);
        // Name, size and bytes are joined so one comparison checks all three: "a.txt", 3 and
        // 1,2,3.
        Assert.Equal("a.txt3 1,2,3", pFile.Name + pFile.Size + " " + string.Join(",", pData.ToArray()));
    }

    [Fact]
    public void EmbeddedFilesUnderKidsAreListedAndAddedInOrder()
    {
        // The existing file entry is reached through a Kids node of the embedded-files name tree.
        IDocument pDoc = LoadPdf("<</Type/Catalog/Pages 2 0 R/Names<</EmbeddedFiles<</Kids[4 0 R]>>>>>>", "<</Type/Pages/Kids[3 0 R]/Count 1>>", "<</Type/Page/Parent 2 0 R/MediaBox[0 0 9 9]>>", "<</Names[(k.txt)<</F(k.txt)>>]>>");
        foreach (string sName in new[] { "z.txt", "a.txt" })
        {
            pDoc.EmbFiles.GetItem(pDoc.EmbFiles.Add()).Name = sName;
        }
        IEmbFiles pFiles = Reload(pDoc).EmbFiles;
        // After the reload the names come back sorted, not in the order they were added.
        Assert.Equal("a.txt k.txt z.txt", string.Join(" ", new ulong[] { 0, 1, 2 }.Select(i => pFiles.GetItem(i).Name)));
    }

    [Fact]
    public void FontsAreListedAndRenamed()
    {
        IDocument pDoc = NewDocument();
        NewPage(pDoc).Layers.AddLayer().GetCanvas().PaintText("Hello", "DejaVu Sans", 12);
        IFontItem pFont = Reload(pDoc).Fonts.GetItem(0);
        Assert.True(pFont.Type == PDF_FONT_TYPE.PDF_FONT_TRUETYPE && pFont.EmbeddedOnly);
        GdiInterop.LOGFONT sFont = pFont.GetWinLogFont();
        // Weight 700 in the LOGFONT asks for bold, which shows in the face name as ",Bold".
        sFont.lfWeight = 700;
        pFont.SetWinLogFont(sFont);
        // Embedding is switched off on the original document, so its reload holds an unembedded
        // font.
        pDoc.Fonts.Embedding = PDF_FONT_EMB.PDF_FONT_EMB_NONE;
        Assert.Equal(("DejaVu Sans,Bold", false), (pFont.FontFace, Reload(pDoc).Fonts.GetItem(0).Embedded));
    }

    [Fact]
    public void PrinterAddsDrawnPagesOfTheSizeAsked()
    {
        IDocument pDoc = NewDocument();
        IPDFPrinter pPrinter = pDoc.PDFPrinter;
        pPrinter.StartDoc();
        for (int i = 0; i < 2; i++)
        {
            // The first page is drawn through a GDI+ Graphics and the second through a Graphics on
            // the page's device context, so both paths are checked.
            Graphics g = i == 0 ? pPrinter.StartGdiplusPage(200, 100) : Graphics.FromHdc(pPrinter.StartPage(200, 100));
            // Points match PDF units, and the pages are rendered at 72 DPI below, so one unit is
            // one pixel.
            g.PageUnit = GraphicsUnit.Point;
            g.FillRectangle(Brushes.Blue, 10, 10, 80, 40);
            g.DrawString("Page one", new Font("DejaVu Sans", 14), Brushes.Black, 20, 60);
            pPrinter.EndPage(null);
        }
        pPrinter.EndDoc();
        Assert.Throws<PDFException>(() => pPrinter.StartGdiplusPage(100, 100));
        string sPath = TempFile(".pdf");
        pDoc.Save(sPath, null, null);
        System.Diagnostics.Process.Start("pdftoppm", "-png -r 72 " + sPath + " " + sPath).WaitForExit();
        Bitmap[] pPages = new[] { 1, 2 }.Select(i => new Bitmap(sPath + "-" + i + ".png")).ToArray();
        // Pixel (88, 48) lies inside the blue rectangle spanning 10 to 90 by 10 to 50, while (93,
        // 53) lies just outside it and stays light.
        Assert.All(pPages, b => Assert.True(b.Size == new Size(200, 100) && b.GetPixel(88, 48).B - b.GetPixel(88, 48).R > 200 && b.GetPixel(93, 53).R > 200));
        // Indexes run row by row over 200 pixels. A dark blue channel picks out the black text and
        // excludes the blue rectangle, so the leftmost text column and first text row must sit
        // near the string's origin (20, 60).
        int[] pText = Enumerable.Range(0, 20000).Where(k => pPages[0].GetPixel(k % 200, k / 200).B < 100).ToArray();
        Assert.True(pText.Min(k => k % 200) is >= 19 and <= 24 && pText[0] / 200 is >= 60 and <= 68);
    }
}
