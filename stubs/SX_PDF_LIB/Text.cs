// Stand-in for the native engine SX_PDF_LIB: page text, selections and the converter.
// A page's text is read with PdfPig from the document saved to memory: its lines in the order the page draws
// them, joined by "\n" (the text index of GetTextSelection counts these); a gap wider than a fifth of the font
// size inside a line reads as one space.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SX_PDF_LIB_NET;
using Pig = UglyToad.PdfPig;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    // PDFsharp saves a document once (it marks it saved, prepares its font descriptors for good, adds TrueType
    // widths again): every save is this one, which undoes that after it, so that the document can be saved again.
    internal static byte[] SaveCopy(PdfDocument pPdf)
    {
        MemoryStream pOut = new MemoryStream();
        pPdf.Save(pOut, false);
        FieldInfo pState = typeof(PdfDocument).GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic);
        pState.SetValue(pPdf, Enum.ToObject(pState.FieldType, (int)pState.GetValue(pPdf) & ~(int)Enum.Parse(pState.FieldType, "Saved")));
        foreach (PdfObject pObject in pPdf.Internals.GetAllObjects())
        {
            if (pObject is PdfFontDescriptor)
            {
                typeof(PdfFontDescriptor).GetField("_prepared", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pObject, false);
            }
            (pObject as PdfFont)?.Elements.Remove("/Widths");
        }
        return pOut.ToArray();
    }

    private static string PageText(IPage* pPage, List<PDF_Quad> quads)
    {
        PdfPage pPdfPage = Obj<PdfPage>(pPage);
        PdfDocument pPdf = DocumentOf(pPdfPage);
        StringBuilder sText = new StringBuilder();
        Pig.Content.Letter pLast = null;
        using (Pig.PdfDocument pRead = Pig.PdfDocument.Open(SaveCopy(pPdf)))
        {
            foreach (Pig.Content.Letter pLetter in pRead.GetPage(pPdf.Pages.Cast<PdfPage>().ToList().IndexOf(pPdfPage) + 1).Letters)
            {
                double dSize = pLetter.PointSize, dX = pLetter.StartBaseLine.X, dY = pLetter.StartBaseLine.Y;
                string sGap = pLast == null ? "" : Math.Abs(dY - pLast.StartBaseLine.Y) > dSize / 2 || dX < pLast.StartBaseLine.X ? "\n"
                    : dX - pLast.EndBaseLine.X > dSize / 5 && pLast.Value != " " && pLetter.Value != " " ? " " : "";
                sText.Append(sGap + pLetter.Value);
                for (int i = 0; i < sGap.Length + pLetter.Value.Length; i++)
                {
                    quads.Add(Quad(new PDF_Rect { dLeft = i < sGap.Length ? pLast.EndBaseLine.X : dX, dTop = dY + dSize * 0.8, dRight = i < sGap.Length ? dX : pLetter.EndBaseLine.X, dBottom = dY - dSize * 0.2 }));
                }
                pLast = pLetter;
            }
        }
        return sText.ToString();
    }

    internal static string PlainText(IPage* pPage, string sDelimiter)
    {
        return PageText(pPage, new List<PDF_Quad>()).Replace("\n", sDelimiter);
    }

    // Hands the parser the lines, each marked NEWLINE, until it returns false.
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
        IEnumerable<int> chars = Enumerable.Range((int)uBeginTextIndex, (int)(uEndTextIndex - uBeginTextIndex)).Where(i => sText[i] != '\n');
        IEnumerable<PDF_Quad> chosen = bMergeQuads ? chars.GroupBy(i => sText.LastIndexOf('\n', i)).Select(g => Quad(Bounds(g.Select(i => quads[i])))) : chars.Select(i => quads[i]);
        SetQuads(pSelection, 0, (ulong)Quads(pSelection, 0).Count, chosen.ToArray());
    }

    private static PDF_Quad Quad(PDF_Rect r)
    {
        return new PDF_Quad { sP1 = new PDF_Pos { dX = r.dLeft, dY = r.dTop }, sP2 = new PDF_Pos { dX = r.dRight, dY = r.dTop }, sP3 = new PDF_Pos { dX = r.dLeft, dY = r.dBottom }, sP4 = new PDF_Pos { dX = r.dRight, dY = r.dBottom } };
    }

    // A selection is a dictionary whose /QuadPoints hold its quads: kept by name, or the owner's own.
    internal static ISelection* Selection(IPage* pPage, string sName)
    {
        Dictionary<string, object> pBag = Bag(Obj(pPage));
        if (!pBag.ContainsKey("Selection " + sName))
        {
            pBag["Selection " + sName] = new PdfDictionary();
        }
        return Ptr<ISelection>(pBag["Selection " + sName]);
    }

    internal static ISelection* NamedSelection(IPages* pPages, string sName)
    {
        return Selection((IPage*)pPages, sName);
    }

    internal static ISelection* QuadSelection(void* pOwner)
    {
        return (ISelection*)pOwner;
    }

    // The quads, PDF_OUTOFRANGE when there are fewer than iEnd.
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

    // A quad counts as its bounding box.
    internal static bool PtInSelection(ISelection* pSelection, double dX, double dY)
    {
        return Quads(pSelection, 0).Select(q => Bounds(new[] { q })).Any(r => dX >= r.dLeft && dX <= r.dRight && dY >= r.dBottom && dY <= r.dTop);
    }

    // The converter keeps its settings and the IDocument*, which follows the document through Load and Clear.
    internal static IPDFConverter* Converter(IDocument* pDoc)
    {
        Dictionary<string, object> pDocBag = Bag(Obj(pDoc));
        if (!pDocBag.ContainsKey("Converter"))
        {
            object[] defaults =
            {
                "Document", (IntPtr)pDoc, "PageWidth", 612.0, "PageHeight", 792.0, "LeftMargin", 72.0, "RightMargin", 72.0, "TopMargin", 72.0,
                "BottomMargin", 72.0, "TextCodePage", (ushort)65001, "TextFontFace", "DejaVu Sans", "TextFontSize", 12.0, "TextLineBreak", "\r\n",
                "TextSeparator", "\f", "ImageHDPI", 96.0, "ImageVDPI", 96.0,
            };
            Dictionary<string, object> pBag = Bag(pDocBag["Converter"] = new object());
            for (int i = 0; i < defaults.Length; i += 2)
            {
                pBag[(string)defaults[i]] = defaults[i + 1];
            }
        }
        return Ptr<IPDFConverter>(pDocBag["Converter"]);
    }

    // The text in the code page; a byte order mark wins.
    private static string Decode(IPDFConverter* pConv, byte[] data)
    {
        return new StreamReader(new MemoryStream(data), Encoding.GetEncoding(Get<ushort>(pConv, "TextCodePage")), true).ReadToEnd();
    }

    internal static ulong ImportText(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        return DrawText(pConv, Decode(pConv, sPath != null ? ReadFile(sPath) : ReadAll(pStream)), iBeforePage, pProg);
    }

    // Stand-in without an HTML renderer: imports the text of a local file.
    internal static ulong ImportHTML(IPDFConverter* pConv, string sURL, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        if (Uri.TryCreate(sURL, UriKind.Absolute, out Uri pUri) && !pUri.IsFile)
        {
            throw Fail(PDFExceptionType.PDF_BADPATH, sURL + " is not a local file");
        }
        string sText = Regex.Replace(Regex.Replace(Decode(pConv, ReadFile(pUri?.LocalPath ?? sURL)), @"\s+", " "), @"<(head|script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase);
        sText = Regex.Replace(sText, @"<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
        return DrawText(pConv, string.Join("\n", WebUtility.HtmlDecode(Regex.Replace(sText, "<[^>]*>", "")).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)), iBeforePage, pProg);
    }

    private static XRect Margins(IPDFConverter* pConv, out XSize sPage)
    {
        sPage = new XSize(Get<double>(pConv, "PageWidth"), Get<double>(pConv, "PageHeight"));
        double dLeft = Get<double>(pConv, "LeftMargin"), dTop = Get<double>(pConv, "TopMargin");
        return new XRect(dLeft, dTop, sPage.Width - dLeft - Get<double>(pConv, "RightMargin"), sPage.Height - dTop - Get<double>(pConv, "BottomMargin"));
    }

    // A page of the size before the page at iIndex, or last.
    private static XGraphics NewPage(IPDFConverter* pConv, ulong iIndex, XSize sSize)
    {
        PdfPages pages = Obj<PdfDocument>((void*)Get<IntPtr>(pConv, "Document")).Pages;
        PdfPage pPage = pages.Insert((int)Math.Min(iIndex, (ulong)pages.Count));
        pPage.MediaBox = new PdfRectangle(new XRect(sSize));
        return XGraphics.FromPdfPage(pPage);
    }

    // Each line is a paragraph wrapped at word ends into rows 1.2 font sizes high; a justified row (not the
    // paragraph's last) shares its free width out between its words.
    private static ulong DrawText(IPDFConverter* pConv, string sText, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        bool bExt = Get<bool>(pConv, "TextExtEnable");
        int iColumns = bExt ? (int)Math.Max(1, Get<ulong>(pConv, "TextExtColumns")) : 1, iColumn = 0;
        double dSize = Get<double>(pConv, "TextFontSize"), dGap = bExt ? Get<double>(pConv, "TextExtColumnMargin") : 0;
        double dBefore = bExt ? Get<double>(pConv, "TextExtSpaceBeforeParagraph") : 0, dAfter = bExt ? Get<double>(pConv, "TextExtSpaceAfterParagraph") : 0;
        XRect rcBox = Margins(pConv, out XSize sPage);
        double dLine = dSize * 1.2, dColumn = (rcBox.Width - (iColumns - 1) * dGap) / iColumns, dY = rcBox.Top;
        XFont pFont = new XFont(Get<string>(pConv, "TextFontFace"), dSize, (XFontStyleEx)Get<PDF_FONT_STYLE>(pConv, "TextFontStyle"), new XPdfFontOptions(PdfFontEncoding.Unicode));
        PDF_TEXTALIGN eAlign = Get<PDF_TEXTALIGN>(pConv, "TextAlignment");
        Color sColor = ColorTranslator.FromWin32(Get<int>(pConv, "TextColor"));    // a COLORREF
        XBrush pBrush = new XSolidBrush(XColor.FromArgb(sColor.R, sColor.G, sColor.B));
        string[] paragraphs = sText.TrimEnd('\r', '\n').Split(new[] { Get<string>(pConv, "TextLineBreak"), "\r\n", "\n", "\r" }, StringSplitOptions.None);
        XGraphics pGfx = NewPage(pConv, iBeforePage, sPage);
        ulong iPages = 1;
        for (int iParagraph = 0; iParagraph < paragraphs.Length; iParagraph++)
        {
            List<string> rows = new List<string>();
            foreach (string sWord in paragraphs[iParagraph].Split(' '))
            {
                if (rows.Count > 0 && pGfx.MeasureString(rows[rows.Count - 1] + " " + sWord, pFont).Width <= dColumn)
                {
                    rows[rows.Count - 1] += " " + sWord;
                }
                else
                {
                    rows.Add(sWord);
                }
            }
            dY += dBefore;
            for (int iRow = 0; iRow < rows.Count; iRow++)
            {
                if (dY + dLine > rcBox.Bottom && ++iColumn == iColumns)
                {
                    pGfx.Dispose();
                    pGfx = NewPage(pConv, iBeforePage + iPages++, sPage);
                    iColumn = 0;
                }
                dY = dY + dLine > rcBox.Bottom ? rcBox.Top : dY;
                string[] words = rows[iRow].Split(' ');
                double dFree = dColumn - pGfx.MeasureString(rows[iRow], pFont).Width;
                double dX = rcBox.X + iColumn * (dColumn + dGap) + (eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_RIGHT ? dFree : eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_CENTER ? dFree / 2 : 0);
                foreach (string sWord in words)
                {
                    pGfx.DrawString(sWord, pFont, pBrush, dX, dY, XStringFormats.TopLeft);
                    dX += pGfx.MeasureString(sWord + " ", pFont).Width + (eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_JUSTIFY && iRow < rows.Count - 1 ? dFree / (words.Length - 1) : 0);
                }
                dY += dLine;
            }
            dY += dAfter;
            Progress(pProg, (ulong)(iParagraph + 1) * 100 / (ulong)paragraphs.Length);
        }
        pGfx.Dispose();
        return iPages;
    }

    // One page per frame: of the image's size (PAGE_BY_IMAGE), else of the page size with the image in the
    // margins at its size (ALIGN), filling them (STRETCH) or fitted in them (STRETCH_AND_ALIGN).
    internal static ulong ImportImage(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
    {
        Image pImage = Image.FromStream(new MemoryStream(sPath != null ? ReadFile(sPath) : ReadAll(pStream)));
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
            XSize sImage = new XSize(rcCrop.Width / Get<double>(pConv, "ImageHDPI") * 72, rcCrop.Height / Get<double>(pConv, "ImageVDPI") * 72);
            XSize sPage = sImage;
            XRect rcBox = eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_PAGE_BY_IMAGE ? new XRect(sImage) : Margins(pConv, out sPage);
            double dScale = eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_STRETCH_AND_ALIGN ? Math.Min(rcBox.Width / sImage.Width, rcBox.Height / sImage.Height) : 1;
            XSize sSize = eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_STRETCH ? rcBox.Size : new XSize(sImage.Width * dScale, sImage.Height * dScale);
            using (XGraphics pGfx = NewPage(pConv, iBeforePage + (ulong)i, sPage))
            {
                double dX = rcBox.X + (rcBox.Width - sSize.Width) * (int)Get<PDF_HALIGN>(pConv, "ImageHAlign") / 2, dY = rcBox.Y + (rcBox.Height - sSize.Height) * (int)Get<PDF_VALIGN>(pConv, "ImageVAlign") / 2;
                pGfx.DrawImage(XImage.FromStream(pPng), dX, dY, sSize.Width, sSize.Height);
            }
            Progress(pProg, (ulong)(i + 1) * 100 / (ulong)iFrames);
        }
        return (ulong)iFrames;
    }

    // ExportImage is a renderer stand-in: the pages as one white image, their sizes at the DPI stacked.
    internal static ulong Export(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iPageIndex, ulong iPages, CNPDFProgressWrapper* pProg, bool bImage)
    {
        PdfPages pPages = Obj<PdfDocument>((void*)Get<IntPtr>(pConv, "Document")).Pages;
        if (iPages == 0 || iPageIndex + iPages > (ulong)pPages.Count)
        {
            throw OutOfRange(iPageIndex + iPages);
        }
        List<PdfPage> pages = pPages.Cast<PdfPage>().Skip((int)iPageIndex).Take((int)iPages).ToList();
        string sLineBreak = Get<string>(pConv, "TextLineBreak");
        byte[] data = Encoding.GetEncoding(Get<ushort>(pConv, "TextCodePage")).GetBytes(string.Join(Get<string>(pConv, "TextSeparator"), pages.Select(p => bImage ? "" : PlainText(Ptr<IPage>(p), sLineBreak))));
        if (bImage)
        {
            double dH = Get<double>(pConv, "ImageHDPI") / 72, dV = Get<double>(pConv, "ImageVDPI") / 72;
            MemoryStream pOut = new MemoryStream();
            using (Bitmap pImage = new Bitmap(pages.Max(p => (int)(p.Width.Point * dH)), pages.Sum(p => (int)(p.Height.Point * dV))))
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
