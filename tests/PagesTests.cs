/*
 * Tests page-level editing: reordering, removal, labels and rotation that must survive a reload,
 * overlaying one page's content onto another, and pages made from Windows metafiles, with their
 * thumbnails and drawing. Results are read back through the library or through PdfPig on the saved
 * bytes.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using SX_PDF_LIB_NET.Native;
using Xunit;
using A = SX_PDF_LIB_NET.PDF_ANNOTATION_TYPE;
using R = SX_PDF_LIB_NET.PDF_ROTATION_ANGLE;

namespace SX_PDF_LIB_NET.Tests;

public class PagesTests : Library
{
    /// <summary>
    /// Converts the text to a one-page document and gives that page one link and one comment
    /// annotation, so callers can see which annotation types each copy or merge keeps.
    /// </summary>
    private static IPage TextPage(string sText)
    {
        IDocument pDoc = NewDocument();
        pDoc.PDFConverter.ImportText(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(sText)), 0, null);
        IPage pPage = pDoc.Pages.GetItem(0);
        pPage.Links.Add();
        pPage.Comments.Add();
        return pPage;
    }

    [Fact]
    public void EditedPagesSurviveSave()
    {
        IDocument pDoc = NewDocument();
        IPages pPages = pDoc.Pages;
        new[] { 100.0, 300, 500, 50 }.ToList().ForEach(d => pPages.Add(d, d + 1));
        // Sizes 100, 300, 500, 50 become 500, 100, 300, 50. Moving index 0 to position 4 puts it
        // last and returns 3, and removing index 2 then leaves heights 101, 301, 501.
        pPages.Move(2, 0);
        Assert.Equal(3ul, pPages.Move(0, 4));
        pPages.Remove(2);
        var sRoman = new PDF_PageLabel { eStyle = PDF_LABEL_STYLE.PDF_LABEL_STYLE_LOWERCASE_ROMAN, iFirstNumber = 4 };
        var sAppendix = new PDF_PageLabel { eStyle = PDF_LABEL_STYLE.PDF_LABEL_STYLE_DECIMAL, sPrefix = "A-" };
        pPages.SetLabelInfo(0, 0, ref sRoman);
        pPages.SetLabelInfo(1, 1, ref sAppendix);
        pPages.GetItem(1).Orientation = R.PDF_ROTATION_ANGLE_90;
        IPages pCopy = Reload(pDoc).Pages;
        ulong[] all = { 0, 1, 2 };
        Assert.Equal(new[] { 101.0, 301, 501 }, all.Select(i => pCopy.GetSize(i).dHeight));
        // Page 0 starts roman numbering at 4 and page 1 gets the "A-" range. Page 2 lies outside
        // both ranges and shows its plain page number.
        Assert.Equal(new[] { "iv", "A-1", "3" }, all.Select(pCopy.GetLabel));
        Assert.Equal(R.PDF_ROTATION_ANGLE_90, pCopy.GetOrientation(1));
    }

    [Fact]
    public void MergesKeepBothTexts()
    {
        IDocument pDoc = NewDocument();
        IPages pBack = pDoc.Pages;
        pBack.Copy(0, TextPage("Back"), A.PDF_ANNOTATION_COMMENT, null);
        IPage pFront = TextPage("Front");
        var sPos = new PDF_Pos { dX = 50 };
        pBack.Merge(0, pFront, ref sPos, 0.5, R.PDF_ROTATION_ANGLE_90, A.PDF_ANNOTATION_LINK, null, null);
        // The underlay is drawn first, so the extracted text reads Front, Back, Front.
        pBack.MergeToBack(0, pFront, ref sPos, 1, 0, 0, null, null);
        pBack.GetItem(0).Compact(true);
        var pPage = UglyToad.PdfPig.PdfDocument.Open(Bytes(pDoc)).GetPage(1);
        var sBack = pPage.Letters[5].Location;
        Assert.Equal("FrontBackFront", pPage.Text);
        // Letter 5 is the first of "Back" and letter 9 the first of the rotated, half-size
        // "Front". The 90 degree turn maps the shared start point's Y onto X, halved and shifted
        // by 50, and its X onto Y, measured down from half the width.
        Assert.Equal(sBack.Y / 2 + 50, pPage.Letters[9].Location.X, 3);
        Assert.Equal(pPage.Width / 2 - sBack.X / 2, pPage.Letters[9].Location.Y, 3);
        Assert.Equal(new[] { "Text", "Link" }, pPage.GetAnnotations().Select(a => a.Type.ToString()));
    }

    [Fact]
    public void MetafilePagesDrawAndThumb()
    {
        var pEmf = new MemoryStream();
        // Writes a small enhanced metafile as a run of 32-bit integers.
        new[] { 1, 88, 0, 0, 199, 99, 0, 0, 5291, 2645, 0x464D4520, 0x10000, 108, 2, 1, 0, 0, 0, 1024, 768, 270, 203, 14, 20, 0, 16, 20 }.ToList().ForEach(new BinaryWriter(pEmf).Write);
        var pMetafile = new System.Drawing.Imaging.Metafile(new MemoryStream(pEmf.ToArray()));
        IPages pPages = NewDocument().Pages;
        pPages.Add(pMetafile, null);
        pPages.InsertEnh(0, pMetafile.GetHenhmetafile(), null);
        Assert.InRange(pPages.GetSize(0).dWidth, 148, 153);
        Assert.Equal(PDFExceptionType.PDF_BADHANDLE, Assert.Throws<PDFException>(() => pPages.Insert(0, (nint)12345, null)).Type);
        var sThumb = new PDF_PageThumb { iWidth = 30, iHeight = 40 };
        pPages.SetThumbInfo(0, 1, ref sThumb);
        Assert.Equal(new Size(30, 40), pPages.GetThumb(1, true).Size);
        var pBitmap = new Bitmap(90, 90);
        var sPos = new PDF_Pos { dX = 10, dY = 10 };
        pPages.Draw(0, Graphics.FromImage(pBitmap), ref sPos, 0.5, R.PDF_ROTATION_ANGLE_90, 0);
        // An ARGB of -1 is opaque white inside the drawn page; 0 is the untouched transparent
        // pixel of the new bitmap.
        Assert.Equal((-1, 0), (pBitmap.GetPixel(20, 80).ToArgb(), pBitmap.GetPixel(80, 20).ToArgb()));
    }
}
