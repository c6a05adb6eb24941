// Stand-in for the native engine SX_PDF_LIB: page text (read with PdfPig: lines as drawn joined by "\n", which
// GetTextSelection counts; a gap over a fifth of the font size reads as a space), selections, the converter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SX_PDF_LIB_NET;
using static SX_PDF_LIB_NET.PDF_IMAGEIMPORTMODE;
using Pig = UglyToad.PdfPig;

namespace SX_PDF_LIB;

internal sealed class SaveStream : MemoryStream
{
    internal Action pPrepared;

    public override void Write(byte[] buffer, int offset, int count)
    {
        pPrepared?.Invoke();
        pPrepared = null;
        base.Write(buffer, offset, count);
    }
}

internal static unsafe partial class Engine
{
    // Every save: PDFsharp saves a document once (marks it saved, fixes fonts, adds widths): undone.
    internal static byte[] SaveCopy(PdfDocument pPdf, Action pPrepared = null)
    {
        MemoryStream pOut = new SaveStream { pPrepared = pPrepared };
        pPdf.Save(pOut, false);
        FieldInfo pState = typeof(PdfDocument).GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic);
        pState.SetValue(pPdf, (int)pState.GetValue(pPdf) & ~4096);
        foreach (PdfObject pObject in pPdf.Internals.GetAllObjects())
        {
            pObject.GetType().GetField("_prepared", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(pObject, false);
            (pObject as PdfFont)?.Elements.Remove("/Widths");
        }
        return pOut.ToArray();
    }

    private static Pig.Content.Page PigPage(PdfPage pPage)
    {
        return Pig.PdfDocument.Open(SaveCopy(DocumentOf(pPage))).GetPage(DocumentOf(pPage).Pages.Cast<PdfPage>().ToList().IndexOf(pPage) + 1);
    }

    private static string PageText(IPage* pPage, List<PDF_Quad> quads)
    {
        string sText = "";
        Pig.Content.Letter pLast = null;
        foreach (Pig.Content.Letter pLetter in PigPage(Obj<PdfPage>(pPage)).Letters)
        {
            double dSize = pLetter.PointSize, dX = pLetter.StartBaseLine.X, dY = pLetter.StartBaseLine.Y;
            string sGap = pLast == null ? "" : Math.Abs(dY - pLast.StartBaseLine.Y) > dSize / 2 || dX < pLast.StartBaseLine.X ? "\n"
                : dX - pLast.EndBaseLine.X > dSize / 5 && pLast.Value != " " && pLetter.Value != " " ? " " : "";
            sText += sGap + pLetter.Value;
            for (int i = 0; i < sGap.Length + pLetter.Value.Length; i++)
            {
                quads.Add(Quad(new PDF_Rect { dLeft = i < sGap.Length ? pLast.EndBaseLine.X : dX, dTop = dY + dSize * 0.8, dRight = i < sGap.Length ? dX : pLetter.EndBaseLine.X, dBottom = dY - dSize * 0.2 }));
            }
            pLast = pLetter;
        }
        return sText;
    }

    internal static string PlainText(IPage* pPage, string sDelimiter)
    {
        return PageText(pPage, new List<PDF_Quad>()).Replace("\n", sDelimiter);
    }

    internal static void PlainText(IPage* pPage, CNPDFPlainTextWrapper* pParser)
    {
        foreach (string sLine in PlainText(pPage, "\n").Split('\n'))
        {
            fixed (char* sText = sLine)
            {
                if (!Module1.PlainTextNextSubString(pParser, sText, (int)PDF_PLAIN_TEXT_INFO.PDF_PLAIN_TEXT_INFO_NEWLINE))
                {
                    return;
                }
            }
        }
    }

    internal static void TextSelection(IPage* pPage, ISelection* pSelection, ulong uBeginTextIndex, ulong uEndTextIndex, bool bMergeQuads)
    {
        List<PDF_Quad> quads = new List<PDF_Quad>();
        string sText = PageText(pPage, quads);
        if (uBeginTextIndex > uEndTextIndex || uEndTextIndex > (ulong)sText.Length)
        {
            throw OutOfRange(uEndTextIndex);
        }
        SetQuads(pSelection, 0, (ulong)Quads(pSelection, 0).Count, Enumerable.Range((int)uBeginTextIndex, (int)(uEndTextIndex - uBeginTextIndex)).Where(i => sText[i] != '\n').GroupBy(i => bMergeQuads ? sText.LastIndexOf('\n', i) : i).Select(g => Quad(Bounds(g.Select(i => quads[i])))).ToArray());
    }

    private static PDF_Quad Quad(PDF_Rect r)
    {
        return new PDF_Quad { sP1 = new PDF_Pos { dX = r.dLeft, dY = r.dTop }, sP2 = new PDF_Pos { dX = r.dRight, dY = r.dTop }, sP3 = new PDF_Pos { dX = r.dLeft, dY = r.dBottom }, sP4 = new PDF_Pos { dX = r.dRight, dY = r.dBottom } };
    }

    internal static ISelection* Selection(IPage* pPage, string sName)
    {
        PdfDictionary pSelection = Get<PdfDictionary>(pPage, "Selection " + sName) ?? new PdfDictionary();
        Set(pPage, "Selection " + sName, pSelection);
        return Ptr<ISelection>(pSelection);
    }

    internal static ISelection* NamedSelection(IPages* pPages, string sName)
    {
        return Selection((IPage*)pPages, sName);
    }

    internal static ISelection* QuadSelection(void* pOwner)
    {
        return (ISelection*)pOwner;
    }

    internal static List<PDF_Quad> Quads(ISelection* pSelection, ulong iEnd)
    {
        double[] v = (Deref(Obj<PdfDictionary>(pSelection).Elements["/QuadPoints"]) as PdfArray)?.Elements.Select(Number).ToArray() ?? new double[0];
        List<PDF_Quad> quads = new List<PDF_Quad>();
        fixed (double* p = v)
        {
            for (int i = 0; i < v.Length / 8; i++)
            {
                quads.Add(((PDF_Quad*)p)[i]);
            }
        }
        if (iEnd > (ulong)quads.Count)
        {
            throw OutOfRange(iEnd - 1);
        }
        return quads;
    }

    internal static PDF_Quad[] GetQuads(ISelection* pSelection, ulong iStart, ulong iCount)
    {
        return Quads(pSelection, iStart + iCount).GetRange((int)iStart, (int)iCount).ToArray();
    }

    internal static void SetQuads(ISelection* pSelection, ulong iIndex, ulong iRemove, PDF_Quad[] quads)
    {
        List<PDF_Quad> list = Quads(pSelection, iIndex + iRemove);
        list.RemoveRange((int)iIndex, (int)iRemove);
        list.InsertRange((int)iIndex, quads);
        Obj<PdfDictionary>(pSelection).Elements["/QuadPoints"] = Array(list.SelectMany(q => new[] { q.sP1.dX, q.sP1.dY, q.sP2.dX, q.sP2.dY, q.sP3.dX, q.sP3.dY, q.sP4.dX, q.sP4.dY }).ToArray());
    }

    internal static PDF_Rect Bounds(IEnumerable<PDF_Quad> quads)
    {
        List<PDF_Pos> points = quads.SelectMany(q => new[] { q.sP1, q.sP2, q.sP3, q.sP4 }).DefaultIfEmpty().ToList();
        return new PDF_Rect { dLeft = points.Min(p => p.dX), dTop = points.Max(p => p.dY), dRight = points.Max(p => p.dX), dBottom = points.Min(p => p.dY) };
    }

    internal static bool PtInSelection(ISelection* pSelection, double dX, double dY)
    {
        return Quads(pSelection, 0).Select(q => Bounds(new[] { q })).Any(r => dX >= r.dLeft && dX <= r.dRight && dY >= r.dBottom && dY <= r.dTop);
    }

    internal static IPDFConverter* Converter(IDocument* pDoc)
    {
        if (Get<object>(pDoc, "Converter") == null)
        {
            s_Bags.Add(Bag(Obj(pDoc))["Converter"] = new object(), new Dictionary<string, object>
            {
                ["Document"] = (IntPtr)pDoc, ["PageWidth"] = 612.0, ["PageHeight"] = 792.0, ["LeftMargin"] = 72.0, ["RightMargin"] = 72.0,
                ["TopMargin"] = 72.0, ["BottomMargin"] = 72.0, ["TextCodePage"] = (ushort)65001, ["TextFontFace"] = "DejaVu Sans",
                ["TextFontSize"] = 12.0, ["TextLineBreak"] = "\r\n", ["TextSeparator"] = "\f", ["ImageHDPI"] = 96.0, ["ImageVDPI"] = 96.0,
                ["BackColor"] = 0xFFFFFF, ["ImageBackColor"] = 0xFFFFFF, ["TextExtLineSpacing"] = 1.2,
            });
        }
        return Ptr<IPDFConverter>(Get<object>(pDoc, "Converter"));
    }

    private static string Decode(IPDFConverter* pConv, byte[] data)
    {
        return new StreamReader(new MemoryStream(data), Encoding.GetEncoding(Get<ushort>(pConv, "TextCodePage")), true).ReadToEnd();
    }

    internal static ulong ImportText(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        return DrawText(pConv, Decode(pConv, sPath != null ? ReadFile(sPath) : ReadAll(pStream)), iBeforePage, pProg);
    }

    // Stand-in, no HTML renderer: text of a local file or file:// URL.
    internal static ulong ImportHTML(IPDFConverter* pConv, string sURL, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        string sText = Regex.Replace(Decode(pConv, ReadFile(sURL.StartsWith("file:") ? new Uri(sURL).LocalPath : sURL)), @"\s+", " ");
        sText = Regex.Replace(sText, @"<(head|script|style)\b.*?</\1\s*>|<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>|<[^>]*>", m => m.Groups[2].Success ? "\n" : "", RegexOptions.IgnoreCase);
        return DrawText(pConv, string.Join("\n", System.Net.WebUtility.HtmlDecode(sText).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)), iBeforePage, pProg);
    }

    private static XRect Margins(IPDFConverter* pConv, out XSize sPage)
    {
        sPage = new XSize(Get<double>(pConv, "PageWidth"), Get<double>(pConv, "PageHeight"));
        return new XRect(new XPoint(Get<double>(pConv, "LeftMargin"), Get<double>(pConv, "TopMargin")), new XPoint(sPage.Width - Get<double>(pConv, "RightMargin"), sPage.Height - Get<double>(pConv, "BottomMargin")));
    }

    private static XGraphics NewPage(IPDFConverter* pConv, ulong iIndex, XSize sSize, string sBackColor)
    {
        IPages* pPages = (IPages*)Get<IntPtr>(pConv, "Document");
        XGraphics pGfx = XGraphics.FromPdfPage(Obj<PdfPage>(Page(pPages, NewPage(pPages, Math.Min(iIndex, Get<ulong>(pPages, "/Pages/Count")), sSize.Width, sSize.Height))));
        int iBack = Get<int>(pConv, sBackColor);
        if (iBack != 0xFFFFFF)
        {
            pGfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(ColorTranslator.FromWin32(iBack).ToArgb())), 0, 0, sSize.Width, sSize.Height);
        }
        return pGfx;
    }

    private static ulong DrawText(IPDFConverter* pConv, string sText, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        bool bExt = Get<bool>(pConv, "TextExtEnable");
        int iColumns = bExt ? (int)Math.Max(1, Get<ulong>(pConv, "TextExtColumns")) : 1, iSlot = 0;
        double dSize = Get<double>(pConv, "TextFontSize"), dGap = bExt ? Get<double>(pConv, "TextExtColumnMargin") : 0;
        double dBefore = bExt ? Get<double>(pConv, "TextExtSpaceBeforeParagraph") : 0, dAfter = bExt ? Get<double>(pConv, "TextExtSpaceAfterParagraph") : 0;
        XRect rcBox = Margins(pConv, out XSize sPage);
        double dIndent = bExt ? Get<double>(pConv, "TextExtParagraphStartIntent") : 0;
        double dLine = dSize * (bExt ? Get<double>(pConv, "TextExtLineSpacing") : 1.2), dColumn = (rcBox.Width - (iColumns - 1) * dGap) / iColumns, dY = rcBox.Top;
        XFont pFont = new XFont(Get<string>(pConv, "TextFontFace"), dSize, (XFontStyleEx)Get<PDF_FONT_STYLE>(pConv, "TextFontStyle"));
        PDF_TEXTALIGN eAlign = Get<PDF_TEXTALIGN>(pConv, "TextAlignment");
        XSolidBrush pBrush = new(XColor.FromArgb(ColorTranslator.FromWin32(Get<int>(pConv, "TextColor")).ToArgb()));
        string[] paragraphs = sText.TrimEnd('\r', '\n').Split(new[] { Get<string>(pConv, "TextLineBreak"), "\r\n", "\n", "\r" }, StringSplitOptions.None);
        XGraphics pGfx = NewPage(pConv, iBeforePage, sPage, "BackColor");
        for (int iParagraph = 0; iParagraph < paragraphs.Length; iParagraph++)
        {
            string[] words = paragraphs[iParagraph].Split(' ');
            dY += dBefore;
            for (int iFirst = 0, iEnd = 1; iFirst < words.Length; iFirst = iEnd++, dY += dLine)
            {
                double dStart = iFirst == 0 ? dIndent : 0;
                while (iEnd < words.Length && pGfx.MeasureString(string.Join(" ", words, iFirst, iEnd + 1 - iFirst), pFont).Width <= dColumn - dStart)
                {
                    iEnd++;
                }
                if (dY + dLine > rcBox.Bottom && ++iSlot % iColumns == 0)
                {
                    pGfx.Dispose();
                    pGfx = NewPage(pConv, iBeforePage + (ulong)(iSlot / iColumns), sPage, "BackColor");
                }
                dY = dY + dLine > rcBox.Bottom ? rcBox.Top : dY;
                double dFree = dColumn - dStart - pGfx.MeasureString(string.Join(" ", words, iFirst, iEnd - iFirst), pFont).Width, dX = dStart + rcBox.X + iSlot % iColumns * (dColumn + dGap) + dFree * new[] { 0, 0, 1, 0.5, 0 }[(int)eAlign];
                for (int i = iFirst; i < iEnd; i++)
                {
                    pGfx.DrawString(words[i], pFont, pBrush, dX, dY, XStringFormats.TopLeft);
                    dX += pGfx.MeasureString(words[i] + " ", pFont).Width + (eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_JUSTIFY && iEnd < words.Length ? dFree / (iEnd - iFirst - 1) : 0);
                }
            }
            dY += dAfter;
            Progress(pProg, (ulong)(iParagraph + 1) * 100 / (ulong)paragraphs.Length);
        }
        pGfx.Dispose();
        return (ulong)(iSlot / iColumns + 1);
    }

    internal static ulong ImportImage(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        Image pImage;
        try
        {
            pImage = Image.FromStream(new MemoryStream(sPath != null ? ReadFile(sPath) : ReadAll(pStream)));
        }
        catch (ArgumentException e)
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, e.Message);
        }
        PDF_IMAGEIMPORTMODE eMode = Get<PDF_IMAGEIMPORTMODE>(pConv, "ImageImportMode");
        FrameDimension pDimension = new FrameDimension(pImage.FrameDimensionsList[0]);
        int iFrames = pImage.GetFrameCount(pDimension);
        for (int i = 0; i < iFrames; i++)
        {
            pImage.SelectActiveFrame(pDimension, i);
            Rectangle rcCrop = !Get<bool>(pConv, "ImageEnableCrop") ? new Rectangle(Point.Empty, pImage.Size)
                : new Rectangle((int)Get<ulong>(pConv, "ImageCropX"), (int)Get<ulong>(pConv, "ImageCropY"), (int)Get<ulong>(pConv, "ImageCropWidth"), (int)Get<ulong>(pConv, "ImageCropHeight"));
            MemoryStream pPng = new MemoryStream();
            new Bitmap(pImage).Clone(rcCrop, PixelFormat.Format32bppArgb).Save(pPng, ImageFormat.Png);
            XSize sImage = new XSize(rcCrop.Width * 72 / Get<double>(pConv, "ImageHDPI"), rcCrop.Height * 72 / Get<double>(pConv, "ImageVDPI")), sPage = sImage;
            XRect rcBox = eMode == PDF_IMAGEIMPORTMODE_PAGE_BY_IMAGE ? new XRect(sImage) : Margins(pConv, out sPage);
            double dScale = eMode == PDF_IMAGEIMPORTMODE_STRETCH_AND_ALIGN ? Math.Min(rcBox.Width / sImage.Width, rcBox.Height / sImage.Height) : 1;
            XSize sSize = eMode == PDF_IMAGEIMPORTMODE_STRETCH ? rcBox.Size : new XSize(sImage.Width * dScale, sImage.Height * dScale);
            using (XGraphics pGfx = NewPage(pConv, iBeforePage + (ulong)i, sPage, "ImageBackColor"))
            {
                pGfx.DrawImage(XImage.FromStream(pPng), rcBox.X + (rcBox.Width - sSize.Width) * (int)Get<PDF_HALIGN>(pConv, "ImageHAlign") / 2, rcBox.Y + (rcBox.Height - sSize.Height) * (int)Get<PDF_VALIGN>(pConv, "ImageVAlign") / 2, sSize.Width, sSize.Height);
            }
            Progress(pProg, (ulong)(i + 1) * 100 / (ulong)iFrames);
        }
        return (ulong)iFrames;
    }

    // ExportImage: renderer stand-in, one white image of the pages stacked at the DPI.
    internal static ulong Export(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iPageIndex, ulong iPages, CNPDFProgressWrapper* pProg, bool bImage)
    {
        List<PdfPage> pages = Enumerable.Range((int)iPageIndex, (int)iPages).Select(i => At(Obj<PdfDocument>((void*)Get<IntPtr>(pConv, "Document")).Pages, (ulong)i)).ToList();
        At(pages, iPages - 1);
        byte[] data = Encoding.GetEncoding(Get<ushort>(pConv, "TextCodePage")).GetBytes(string.Join(Get<string>(pConv, "TextSeparator"), pages.Select(p => bImage ? "" : PlainText(Ptr<IPage>(p), Get<string>(pConv, "TextLineBreak")))));
        if (bImage)
        {
            MemoryStream pOut = new MemoryStream();
            using (Bitmap pImage = new Bitmap(pages.Max(p => (int)(TurnedSize(p, 0).Width * Get<double>(pConv, "ImageHDPI") / 72)), pages.Sum(p => (int)(TurnedSize(p, 0).Height * Get<double>(pConv, "ImageVDPI") / 72))))
            {
                Graphics.FromImage(pImage).Clear(Color.White);
                pImage.Save(pOut, At(new[] { ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Tiff }, (ulong)Get<PDF_IMAGEFILEFORMAT>(pConv, "ImageFileFormat")));
            }
            data = pOut.ToArray();
        }
        if (sPath == null)
        {
            WriteAll(pStream, data);
        }
        else
        {
            File.WriteAllBytes(sPath, data);
        }
        Progress(pProg, 100);
        return iPages;
    }
}
