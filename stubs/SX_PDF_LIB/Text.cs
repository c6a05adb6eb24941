// Stand-in for the native engine SX_PDF_LIB: page text, selections and the converter.
// A page's text is read with PdfPig from the document saved to memory. Its lines come in the order the page
// draws them; a gap wider than a fifth of the font size inside a line reads as one space. The text index of
// GetTextSelection counts the characters of the lines with one character between lines (GetPlainText("\n")).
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

namespace SX_PDF_LIB
{
    // A selection: its own quads, or those of the owner dictionary's /QuadPoints.
    internal sealed class QuadList
    {
        internal readonly List<PDF_Quad> Quads = new List<PDF_Quad>();
        internal PdfDictionary Owner;
    }

    // A document's converter; its settings are values that it keeps (Engine.Get / Set).
    internal sealed class ConverterSettings
    {
        internal IntPtr Doc;    // the IDocument*, which follows the document through Load and Clear
    }

    internal static unsafe partial class Engine
    {
        // A line of a page's text and the box of each of its characters.
        private sealed class TextLine
        {
            internal readonly StringBuilder Text = new StringBuilder();
            internal readonly List<PDF_Rect> Boxes = new List<PDF_Rect>();

            internal void Add(string sText, double dLeft, double dRight, double dBaseLine, double dSize)
            {
                Text.Append(sText);
                Boxes.AddRange(sText.Select(c => new PDF_Rect { dLeft = dLeft, dTop = dBaseLine + dSize * 0.8, dRight = dRight, dBottom = dBaseLine - dSize * 0.2 }));
            }
        }

        // PDFsharp saves a document once: saving prepares its fonts for good and marks it saved. This saves it
        // to memory and undoes that before and after, so that it can be changed and saved again.
        internal static byte[] SaveCopy(PdfDocument pPdf)
        {
            MemoryStream pOut = new MemoryStream();
            Unsave(pPdf);
            pPdf.Save(pOut, false);
            Unsave(pPdf);
            return pOut.ToArray();
        }

        private static void Unsave(PdfDocument pPdf)
        {
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.NonPublic;
            FieldInfo pState = typeof(PdfDocument).GetField("_state", eFlags);
            pState.SetValue(pPdf, Enum.ToObject(pState.FieldType, (int)pState.GetValue(pPdf) & ~(int)Enum.Parse(pState.FieldType, "Saved")));
            foreach (PdfFontDescriptor pDescriptor in pPdf.Internals.GetAllObjects().OfType<PdfFontDescriptor>())
            {
                typeof(PdfFontDescriptor).GetField("_prepared", eFlags).SetValue(pDescriptor, false);
            }
            object pTable = typeof(PdfDocument).GetField("_fontTable", eFlags).GetValue(pPdf);
            if (pTable != null)
            {
                foreach (PdfDictionary pFont in ((System.Collections.IDictionary)pTable.GetType().GetField("_fonts", eFlags).GetValue(pTable)).Values)
                {
                    pFont.Elements.Remove("/Widths");    // a TrueType font appends its widths at each save
                }
            }
        }

        private static Pig.PdfDocument Read(PdfDocument pPdf)
        {
            return Pig.PdfDocument.Open(SaveCopy(pPdf));
        }

        private static List<TextLine> Lines(Pig.Content.Page pPage)
        {
            List<TextLine> lines = new List<TextLine>();
            Pig.Content.Letter pLast = null;
            foreach (Pig.Content.Letter pLetter in pPage.Letters)
            {
                double dSize = pLetter.PointSize;
                if (pLast == null || Math.Abs(pLetter.StartBaseLine.Y - pLast.StartBaseLine.Y) > dSize / 2 || pLetter.StartBaseLine.X < pLast.StartBaseLine.X)
                {
                    lines.Add(new TextLine());
                }
                else if (pLetter.StartBaseLine.X - pLast.EndBaseLine.X > dSize / 5 && pLast.Value != " " && pLetter.Value != " ")
                {
                    lines[lines.Count - 1].Add(" ", pLast.EndBaseLine.X, pLetter.StartBaseLine.X, pLetter.StartBaseLine.Y, dSize);
                }
                lines[lines.Count - 1].Add(pLetter.Value, pLetter.StartBaseLine.X, pLetter.EndBaseLine.X, pLetter.StartBaseLine.Y, dSize);
                pLast = pLetter;
            }
            return lines;
        }

        private static List<TextLine> Lines(IPage* pPage)
        {
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            PdfDocument pPdf = DocumentOf(pPdfPage);
            int iIndex = pPdf.Pages.Cast<PdfPage>().TakeWhile(p => p != pPdfPage).Count();
            using (Pig.PdfDocument pRead = Read(pPdf))
            {
                return Lines(pRead.GetPage(iIndex + 1));
            }
        }

        // The lines of the page with sDelimiter between them.
        internal static string PlainText(IPage* pPage, string sDelimiter)
        {
            return string.Join(sDelimiter, Lines(pPage).Select(l => l.Text.ToString()));
        }

        // Hands the parser the words of the page one by one, the last word of a line marked NEWLINE, until it
        // returns false.
        internal static void PlainText(IPage* pPage, CNPDFPlainTextWrapper* pParser)
        {
            foreach (TextLine pLine in Lines(pPage))
            {
                string[] words = pLine.Text.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < words.Length; i++)
                {
                    PDF_PLAIN_TEXT_INFO eInfo = i == words.Length - 1 ? PDF_PLAIN_TEXT_INFO.PDF_PLAIN_TEXT_INFO_NEWLINE : PDF_PLAIN_TEXT_INFO.PDF_PLAIN_TEXT_INFO_NONE;
                    fixed (char* sText = words[i])
                    {
                        if (!Module1.PlainTextNextSubString(pParser, sText, (int)eInfo))
                        {
                            return;
                        }
                    }
                }
            }
        }

        // Fills the selection with the quads of the characters [uBeginTextIndex, uEndTextIndex): one per character,
        // or one per line when bMergeQuads is set.
        internal static void TextSelection(IPage* pPage, ISelection* pSelection, ulong uBeginTextIndex, ulong uEndTextIndex, bool bMergeQuads)
        {
            List<PDF_Quad> quads = new List<PDF_Quad>();
            ulong iLineStart = 0;
            foreach (TextLine pLine in Lines(pPage))
            {
                ulong iFirst = iLineStart;
                List<PDF_Rect> boxes = pLine.Boxes.Where((b, i) => iFirst + (ulong)i >= uBeginTextIndex && iFirst + (ulong)i < uEndTextIndex).ToList();
                if (bMergeQuads && boxes.Count > 0)
                {
                    boxes = new List<PDF_Rect> { new PDF_Rect { dLeft = boxes.Min(b => b.dLeft), dTop = boxes.Max(b => b.dTop), dRight = boxes.Max(b => b.dRight), dBottom = boxes.Min(b => b.dBottom) } };
                }
                quads.AddRange(boxes.Select(b => new PDF_Quad { sP1 = Pos(b.dLeft, b.dTop), sP2 = Pos(b.dRight, b.dTop), sP3 = Pos(b.dLeft, b.dBottom), sP4 = Pos(b.dRight, b.dBottom) }));
                iLineStart += (ulong)pLine.Boxes.Count + 1;
            }
            if (uBeginTextIndex > uEndTextIndex || uEndTextIndex > Math.Max(iLineStart, 1) - 1)
            {
                throw OutOfRange(uEndTextIndex);
            }
            SetQuads(pSelection, 0, QuadCount(pSelection), quads.ToArray());
        }

        private static PDF_Pos Pos(double dX, double dY)
        {
            return new PDF_Pos { dX = dX, dY = dY };
        }

        internal static ISelection* Selection(IPage* pPage, string sName)
        {
            return Selection(Obj(pPage), "Selection " + sName, null);
        }

        internal static ISelection* NamedSelection(IPages* pPages, string sName)
        {
            return Selection(Obj(pPages), "Selection " + sName, null);
        }

        internal static ISelection* QuadSelection(void* pOwner)
        {
            return Selection(Obj(pOwner), "QuadSelection", Obj<PdfDictionary>(pOwner));
        }

        // The selection that an object keeps under a name, made on first use.
        private static ISelection* Selection(object o, string sKey, PdfDictionary pOwner)
        {
            Dictionary<string, object> pBag = Bag(o);
            object pSelection;
            if (!pBag.TryGetValue(sKey, out pSelection))
            {
                pBag[sKey] = pSelection = new QuadList { Owner = pOwner };
            }
            return Ptr<ISelection>(pSelection);
        }

        private static List<PDF_Quad> Quads(ISelection* pSelection)
        {
            QuadList pList = Obj<QuadList>(pSelection);
            if (pList.Owner == null)
            {
                return pList.Quads;
            }
            PdfArray pPoints = Deref(pList.Owner.Elements["/QuadPoints"]) as PdfArray;
            double[] v = pPoints == null ? new double[0] : pPoints.Elements.Select(Number).ToArray();
            List<PDF_Quad> quads = new List<PDF_Quad>();
            for (int i = 0; i + 8 <= v.Length; i += 8)
            {
                quads.Add(new PDF_Quad { sP1 = Pos(v[i], v[i + 1]), sP2 = Pos(v[i + 2], v[i + 3]), sP3 = Pos(v[i + 4], v[i + 5]), sP4 = Pos(v[i + 6], v[i + 7]) });
            }
            return quads;
        }

        internal static ulong QuadCount(ISelection* pSelection)
        {
            return (ulong)Quads(pSelection).Count;
        }

        internal static PDF_Quad[] GetQuads(ISelection* pSelection, ulong iStart, ulong iCount)
        {
            List<PDF_Quad> quads = Quads(pSelection);
            if (iStart + iCount > (ulong)quads.Count)
            {
                throw OutOfRange(iStart + iCount - 1);
            }
            return quads.GetRange((int)iStart, (int)iCount).ToArray();
        }

        // Replaces iRemove quads at iIndex with the quads given.
        internal static void SetQuads(ISelection* pSelection, ulong iIndex, ulong iRemove, PDF_Quad[] quads)
        {
            List<PDF_Quad> list = Quads(pSelection);
            if (iIndex + iRemove > (ulong)list.Count)
            {
                throw OutOfRange(iIndex);
            }
            list.RemoveRange((int)iIndex, (int)iRemove);
            list.InsertRange((int)iIndex, quads);
            QuadList pList = Obj<QuadList>(pSelection);
            if (pList.Owner != null)
            {
                pList.Owner.Elements["/QuadPoints"] = Array(list.SelectMany(q => new[] { q.sP1.dX, q.sP1.dY, q.sP2.dX, q.sP2.dY, q.sP3.dX, q.sP3.dY, q.sP4.dX, q.sP4.dY }).ToArray());
            }
        }

        internal static PDF_Rect SelectionBox(ISelection* pSelection)
        {
            List<PDF_Pos> points = Quads(pSelection).SelectMany(q => new[] { q.sP1, q.sP2, q.sP3, q.sP4 }).ToList();
            return points.Count == 0 ? new PDF_Rect() : new PDF_Rect { dLeft = points.Min(p => p.dX), dTop = points.Max(p => p.dY), dRight = points.Max(p => p.dX), dBottom = points.Min(p => p.dY) };
        }

        // A point is in a quad when it is on the same side of its four edges (P1 P2 P4 P3 go round it).
        internal static bool PtInSelection(ISelection* pSelection, double dX, double dY)
        {
            return Quads(pSelection).Any(q =>
            {
                PDF_Pos[] c = { q.sP1, q.sP2, q.sP4, q.sP3 };
                double[] sides = Enumerable.Range(0, 4).Select(i => (c[(i + 1) % 4].dX - c[i].dX) * (dY - c[i].dY) - (c[(i + 1) % 4].dY - c[i].dY) * (dX - c[i].dX)).ToArray();
                return (sides.All(s => s >= 0) || sides.All(s => s <= 0)) && sides.Any(s => s != 0);
            });
        }

        // The document's converter, made with its default settings on first use.
        internal static IPDFConverter* Converter(IDocument* pDoc)
        {
            Dictionary<string, object> pDocBag = Bag(Obj(pDoc));
            object pConv;
            if (!pDocBag.TryGetValue("Converter", out pConv))
            {
                pDocBag["Converter"] = pConv = new ConverterSettings { Doc = (IntPtr)pDoc };
                object[] defaults =
                {
                    "PageWidth", 612.0, "PageHeight", 792.0, "LeftMargin", 72.0, "RightMargin", 72.0, "TopMargin", 72.0, "BottomMargin", 72.0,
                    "BackColor", 0xFFFFFF, "TextFileFormat", PDF_TEXTFILEFORMAT.PDF_TEXTFILE_PLAIN_ANSI, "TextCodePage", (ushort)65001,
                    "TextFontFace", "DejaVu Sans", "TextFontStyle", PDF_FONT_STYLE.PDF_FONT_STYLE_REGULAR, "TextFontSize", 12.0, "TextColor", 0,
                    "TextAlignment", PDF_TEXTALIGN.PDF_TEXTALIGN_LEFT, "TextExtEnable", false, "TextExtColumns", 1ul, "TextExtColumnMargin", 18.0,
                    "TextExtParagraphStartIntent", 0.0, "TextExtSpaceBeforeParagraph", 0.0, "TextExtSpaceAfterParagraph", 0.0, "TextExtLineSpacing", 1.0,
                    "TextLineBreak", "\r\n", "TextSeparator", "\f", "ImageFileFormat", PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_PNG,
                    "PDFImageFormat", new PDF_ImageFormat { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ORIGINAL, iQuality = 75 },
                    "ImageImportMode", PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_PAGE_BY_IMAGE, "ImageHAlign", PDF_HALIGN.PDF_HALIGN_CENTER,
                    "ImageVAlign", PDF_VALIGN.PDF_VALIGN_CENTER, "ImageHDPI", 96.0, "ImageVDPI", 96.0, "ImageEnableCrop", false,
                    "ImageCropX", 0ul, "ImageCropY", 0ul, "ImageCropWidth", 0ul, "ImageCropHeight", 0ul, "HTMLFlags", PDF_HTML_FLAGS.PDF_HTML_FLAG_DEFAULT,
                    "HTMLOverlap", 0.0, "ImageFlags", PDF_IMAGE_FLAGS.PDF_IMAGE_FLAG_DEFAULT, "ImageBackColor", 0xFFFFFF, "ImageQuality", 75ul,
                };
                Dictionary<string, object> pBag = Bag(pConv);
                for (int i = 0; i < defaults.Length; i += 2)
                {
                    pBag[(string)defaults[i]] = defaults[i + 1];
                }
            }
            return Ptr<IPDFConverter>(pConv);
        }

        private static PdfDocument ConverterDocument(IPDFConverter* pConv)
        {
            return Obj<PdfDocument>((void*)Obj<ConverterSettings>(pConv).Doc);
        }

        // Colours of the converter are Win32 COLORREF values (0x00BBGGRR, ColorTranslator.ToWin32).
        private static XColor Colour(IPDFConverter* pConv, string sKey)
        {
            Color sColor = ColorTranslator.FromWin32(Get<int>(pConv, sKey));
            return XColor.FromArgb(sColor.R, sColor.G, sColor.B);
        }

        private static Encoding TextEncoding(IPDFConverter* pConv)
        {
            return Get<PDF_TEXTFILEFORMAT>(pConv, "TextFileFormat") == PDF_TEXTFILEFORMAT.PDF_TEXTFILE_PLAIN_UNICODE ? Encoding.Unicode : Encoding.GetEncoding(Get<ushort>(pConv, "TextCodePage"));
        }

        // Text in the code page (UTF-16 for PLAIN_UNICODE; a byte order mark wins); HTML formats lose their tags.
        // RICH is read as plain text.
        internal static ulong ImportText(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
        {
            byte[] data = sPath != null ? ReadFile(sPath) : ReadAll(pStream);
            string sText = new StreamReader(new MemoryStream(data), TextEncoding(pConv), true).ReadToEnd();
            PDF_TEXTFILEFORMAT eFormat = Get<PDF_TEXTFILEFORMAT>(pConv, "TextFileFormat");
            bool bHTML = eFormat == PDF_TEXTFILEFORMAT.PDF_TEXTFILE_HTML || eFormat == PDF_TEXTFILEFORMAT.PDF_TEXTFILE_HTML_SITE;
            return DrawText(pConv, bHTML ? StripTags(sText) : sText, iBeforePage, pProg);
        }

        // Stand-in: there is no HTML renderer here. A local path or file:// URL is read and its text, without the
        // tags, imported as ImportText does; anything else is PDF_BADPATH.
        internal static ulong ImportHTML(IPDFConverter* pConv, string sURL, ulong iBeforePage, CNPDFProgressWrapper* pProg)
        {
            Uri pUri;
            string sPath = !Uri.TryCreate(sURL, UriKind.Absolute, out pUri) ? sURL : pUri.IsFile ? pUri.LocalPath : null;
            if (sPath == null)
            {
                throw Fail(PDFExceptionType.PDF_BADPATH, sURL + " is not a local file");
            }
            string sHTML = new StreamReader(new MemoryStream(ReadFile(sPath)), TextEncoding(pConv), true).ReadToEnd();
            return DrawText(pConv, StripTags(sHTML), iBeforePage, pProg);
        }

        private static string StripTags(string sHTML)
        {
            string sText = Regex.Replace(sHTML, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            sText = Regex.Replace(sText, @"\s+", " ");
            sText = Regex.Replace(sText, @"<(br|/p|/div|/h\d|/li|/tr|/title)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            sText = WebUtility.HtmlDecode(Regex.Replace(sText, "<[^>]*>", ""));
            return string.Join("\n", sText.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
        }

        // Lays the text out on new pages before iBeforePage: each line (TextLineBreak or a newline ends it) is a
        // paragraph, wrapped at word ends; a line is 1.2 font sizes high (times TextExtLineSpacing).
        private static ulong DrawText(IPDFConverter* pConv, string sText, ulong iBeforePage, CNPDFProgressWrapper* pProg)
        {
            PdfDocument pPdf = ConverterDocument(pConv);
            double dWidth = Get<double>(pConv, "PageWidth"), dHeight = Get<double>(pConv, "PageHeight"), dLeft = Get<double>(pConv, "LeftMargin");
            double dTop = Get<double>(pConv, "TopMargin"), dBottom = Get<double>(pConv, "BottomMargin"), dSize = Get<double>(pConv, "TextFontSize");
            bool bExt = Get<bool>(pConv, "TextExtEnable");
            int iColumns = bExt ? (int)Math.Max(1, Get<ulong>(pConv, "TextExtColumns")) : 1;
            double dGap = bExt ? Get<double>(pConv, "TextExtColumnMargin") : 0, dIndent = bExt ? Get<double>(pConv, "TextExtParagraphStartIntent") : 0;
            double dBefore = bExt ? Get<double>(pConv, "TextExtSpaceBeforeParagraph") : 0, dAfter = bExt ? Get<double>(pConv, "TextExtSpaceAfterParagraph") : 0;
            double dLine = dSize * 1.2 * (bExt ? Get<double>(pConv, "TextExtLineSpacing") : 1);
            double dColumn = (dWidth - dLeft - Get<double>(pConv, "RightMargin") - (iColumns - 1) * dGap) / iColumns;
            XFont pFont = new XFont(Get<string>(pConv, "TextFontFace"), dSize, (XFontStyleEx)Get<PDF_FONT_STYLE>(pConv, "TextFontStyle"), new XPdfFontOptions(PdfFontEncoding.Unicode));
            XBrush pBrush = new XSolidBrush(Colour(pConv, "TextColor"));
            PDF_TEXTALIGN eAlign = Get<PDF_TEXTALIGN>(pConv, "TextAlignment");
            XGraphics pMeasure = XGraphics.CreateMeasureContext(new XSize(dWidth, dHeight), XGraphicsUnit.Point, XPageDirection.Downwards);
            List<string> paragraphs = sText.Split(new[] { Get<string>(pConv, "TextLineBreak"), "\r\n", "\n", "\r" }, StringSplitOptions.None).ToList();
            if (paragraphs.Count > 1 && paragraphs[paragraphs.Count - 1].Length == 0)
            {
                paragraphs.RemoveAt(paragraphs.Count - 1);
            }
            int iAt = (int)Math.Min(iBeforePage, (ulong)pPdf.Pages.Count), iPages = 0, iColumn = iColumns - 1;
            double dY = double.MaxValue;
            XGraphics pGfx = null;
            Progress(pProg, 0);
            for (int iParagraph = 0; iParagraph < paragraphs.Count; iParagraph++)
            {
                dY += dBefore;
                List<string> rows = Wrap(pMeasure, pFont, paragraphs[iParagraph], dColumn, dIndent);
                for (int iRow = 0; iRow < rows.Count; iRow++)
                {
                    if (dY + dLine > dHeight - dBottom)
                    {
                        if (++iColumn == iColumns)
                        {
                            pGfx?.Dispose();
                            pGfx = NewPage(pPdf, iAt + iPages++, dWidth, dHeight, Colour(pConv, "BackColor"));
                            iColumn = 0;
                        }
                        dY = dTop;
                    }
                    double dRowIndent = iRow == 0 ? dIndent : 0;
                    bool bLastRow = iRow == rows.Count - 1;
                    DrawRow(pGfx, pFont, pBrush, rows[iRow], dLeft + iColumn * (dColumn + dGap) + dRowIndent, dY, dColumn - dRowIndent, bLastRow && eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_JUSTIFY ? PDF_TEXTALIGN.PDF_TEXTALIGN_LEFT : eAlign);
                    dY += dLine;
                }
                dY += dAfter;
                Progress(pProg, (ulong)(iParagraph + 1) * 99 / (ulong)paragraphs.Count);
            }
            pGfx.Dispose();
            Progress(pProg, 100);
            return (ulong)iPages;
        }

        private static XGraphics NewPage(PdfDocument pPdf, int iIndex, double dWidth, double dHeight, XColor sBackColor)
        {
            PdfPage pPage = pPdf.Pages.Insert(iIndex);
            pPage.Width = XUnit.FromPoint(dWidth);
            pPage.Height = XUnit.FromPoint(dHeight);
            XGraphics pGfx = XGraphics.FromPdfPage(pPage);
            pGfx.DrawRectangle(new XSolidBrush(sBackColor), 0, 0, dWidth, dHeight);
            return pGfx;
        }

        // The rows of a paragraph that fit the width (the first row is dIndent narrower); a word wider than a
        // row is broken where it has to be.
        private static List<string> Wrap(XGraphics pMeasure, XFont pFont, string sText, double dWidth, double dIndent)
        {
            List<string> rows = new List<string>();
            string sRow = null;
            foreach (string sWord in sText.Split(' '))
            {
                string sRest = sWord;
                while (true)
                {
                    double dRoom = dWidth - (rows.Count == 0 ? dIndent : 0);
                    string sNext = sRow == null ? sRest : sRow + " " + sRest;
                    if (pMeasure.MeasureString(sNext, pFont).Width <= dRoom)
                    {
                        sRow = sNext;
                        break;
                    }
                    if (sRow != null)
                    {
                        rows.Add(sRow);
                        sRow = null;
                        continue;
                    }
                    int iFit = 1;
                    while (iFit < sRest.Length && pMeasure.MeasureString(sRest.Substring(0, iFit + 1), pFont).Width <= dRoom)
                    {
                        iFit++;
                    }
                    if (iFit == sRest.Length)
                    {
                        sRow = sRest;
                        break;
                    }
                    rows.Add(sRest.Substring(0, iFit));
                    sRest = sRest.Substring(iFit);
                }
            }
            rows.Add(sRow ?? "");
            return rows;
        }

        private static void DrawRow(XGraphics pGfx, XFont pFont, XBrush pBrush, string sRow, double dX, double dY, double dWidth, PDF_TEXTALIGN eAlign)
        {
            string[] words = sRow.Split(' ');
            if (eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_JUSTIFY && words.Length > 1)
            {
                double dSpace = (dWidth - words.Sum(w => pGfx.MeasureString(w, pFont).Width)) / (words.Length - 1);
                foreach (string sWord in words)
                {
                    pGfx.DrawString(sWord, pFont, pBrush, dX, dY, XStringFormats.TopLeft);
                    dX += pGfx.MeasureString(sWord, pFont).Width + dSpace;
                }
                return;
            }
            double dFree = dWidth - pGfx.MeasureString(sRow, pFont).Width;
            dX += eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_RIGHT ? dFree : eAlign == PDF_TEXTALIGN.PDF_TEXTALIGN_CENTER ? dFree / 2 : 0;
            pGfx.DrawString(sRow, pFont, pBrush, dX, dY, XStringFormats.TopLeft);
        }

        // One page per frame of the image. PAGE_BY_IMAGE: the page is the image's size (pixels / DPI * 72);
        // otherwise the page has the converter's size and the image, inside the margins, keeps its size (ALIGN),
        // fills them (STRETCH) or fits them keeping its proportions (STRETCH_AND_ALIGN), placed by ImageHAlign/VAlign.
        // The image is stored as JPEG when PDFImageFormat says PDF_IMAGE_FORMAT_JPG, else losslessly.
        internal static ulong ImportImage(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iBeforePage, CNPDFProgressWrapper* pProg)
        {
            byte[] data = sPath != null ? ReadFile(sPath) : ReadAll(pStream);
            Image pImage;
            try
            {
                pImage = Image.FromStream(new MemoryStream(data));
            }
            catch (ArgumentException e)
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, e.Message);
            }
            PdfDocument pPdf = ConverterDocument(pConv);
            PDF_IMAGEIMPORTMODE eMode = Get<PDF_IMAGEIMPORTMODE>(pConv, "ImageImportMode");
            PDF_ImageFormat sFormat = Get<PDF_ImageFormat>(pConv, "PDFImageFormat");
            FrameDimension pDimension = new FrameDimension(pImage.FrameDimensionsList[0]);
            int iFrames = pImage.GetFrameCount(pDimension), iAt = (int)Math.Min(iBeforePage, (ulong)pPdf.Pages.Count);
            Progress(pProg, 0);
            for (int i = 0; i < iFrames; i++)
            {
                pImage.SelectActiveFrame(pDimension, i);
                Rectangle rcCrop = new Rectangle(0, 0, pImage.Width, pImage.Height);
                if (Get<bool>(pConv, "ImageEnableCrop"))
                {
                    rcCrop.Intersect(new Rectangle((int)Get<ulong>(pConv, "ImageCropX"), (int)Get<ulong>(pConv, "ImageCropY"), (int)Get<ulong>(pConv, "ImageCropWidth"), (int)Get<ulong>(pConv, "ImageCropHeight")));
                    if (rcCrop.Width == 0 || rcCrop.Height == 0)
                    {
                        throw Fail(PDFExceptionType.PDF_OUTOFRANGE, "the crop rectangle is outside the image");
                    }
                }
                MemoryStream pEncoded = new MemoryStream();
                using (Bitmap pFrame = new Bitmap(rcCrop.Width, rcCrop.Height))
                {
                    using (Graphics pDraw = Graphics.FromImage(pFrame))
                    {
                        pDraw.DrawImage(pImage, new Rectangle(0, 0, rcCrop.Width, rcCrop.Height), rcCrop, GraphicsUnit.Pixel);
                    }
                    Encode(pFrame, pEncoded, sFormat.eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG ? ImageFormat.Jpeg : ImageFormat.Png, (long)sFormat.iQuality);
                }
                double dW = rcCrop.Width / Get<double>(pConv, "ImageHDPI") * 72, dH = rcCrop.Height / Get<double>(pConv, "ImageVDPI") * 72;
                bool bByImage = eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_PAGE_BY_IMAGE;
                double dPageW = bByImage ? dW : Get<double>(pConv, "PageWidth"), dPageH = bByImage ? dH : Get<double>(pConv, "PageHeight");
                XRect rcBox = bByImage ? new XRect(0, 0, dW, dH) : new XRect(Get<double>(pConv, "LeftMargin"), Get<double>(pConv, "TopMargin"),
                    dPageW - Get<double>(pConv, "LeftMargin") - Get<double>(pConv, "RightMargin"), dPageH - Get<double>(pConv, "TopMargin") - Get<double>(pConv, "BottomMargin"));
                double dScale = Math.Min(rcBox.Width / dW, rcBox.Height / dH);
                if (eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_STRETCH)
                {
                    dW = rcBox.Width;
                    dH = rcBox.Height;
                }
                else if (eMode == PDF_IMAGEIMPORTMODE.PDF_IMAGEIMPORTMODE_STRETCH_AND_ALIGN)
                {
                    dW *= dScale;
                    dH *= dScale;
                }
                pEncoded.Position = 0;
                using (XGraphics pGfx = NewPage(pPdf, iAt + i, dPageW, dPageH, Colour(pConv, "ImageBackColor")))
                {
                    double dX = rcBox.X + (rcBox.Width - dW) * (int)Get<PDF_HALIGN>(pConv, "ImageHAlign") / 2, dY = rcBox.Y + (rcBox.Height - dH) * (int)Get<PDF_VALIGN>(pConv, "ImageVAlign") / 2;
                    pGfx.DrawImage(XImage.FromStream(pEncoded), dX, dY, dW, dH);
                }
                Progress(pProg, (ulong)(i + 1) * 100 / (ulong)iFrames);
            }
            return (ulong)iFrames;
        }

        private static void Encode(Image pImage, Stream pOut, ImageFormat pFormat, long iQuality)
        {
            EncoderParameters pParams = new EncoderParameters(1);
            pParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, iQuality);
            pImage.Save(pOut, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == pFormat.Guid), pParams);
        }

        private static void CheckPages(PdfDocument pPdf, ulong iPageIndex, ulong iPages)
        {
            if (iPages == 0 || iPageIndex + iPages > (ulong)pPdf.Pages.Count)
            {
                throw OutOfRange(iPageIndex + iPages);
            }
        }

        private static void Output(string sPath, CIStreamWrapper* pStream, byte[] data)
        {
            if (sPath == null)
            {
                WriteAll(pStream, data);
                return;
            }
            try
            {
                File.WriteAllBytes(sPath, data);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw Fail(PDFExceptionType.PDF_BADPATH, e.Message);
            }
        }

        // The text of the pages, lines ending with TextLineBreak, TextSeparator between pages, in the text encoding
        // (UTF-16 with its byte order mark for PLAIN_UNICODE).
        internal static void ExportText(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iPageIndex, ulong iPages, CNPDFProgressWrapper* pProg)
        {
            PdfDocument pPdf = ConverterDocument(pConv);
            CheckPages(pPdf, iPageIndex, iPages);
            Progress(pProg, 0);
            List<string> pages = new List<string>();
            using (Pig.PdfDocument pRead = Read(pPdf))
            {
                for (ulong i = 0; i < iPages; i++)
                {
                    pages.Add(string.Join(Get<string>(pConv, "TextLineBreak"), Lines(pRead.GetPage((int)(iPageIndex + i) + 1)).Select(l => l.Text.ToString())));
                    Progress(pProg, (i + 1) * 99 / iPages);
                }
            }
            Encoding pEncoding = TextEncoding(pConv);
            byte[] data = pEncoding.GetBytes(string.Join(Get<string>(pConv, "TextSeparator"), pages));
            bool bUnicode = Get<PDF_TEXTFILEFORMAT>(pConv, "TextFileFormat") == PDF_TEXTFILEFORMAT.PDF_TEXTFILE_PLAIN_UNICODE;
            Output(sPath, pStream, bUnicode ? pEncoding.GetPreamble().Concat(data).ToArray() : data);
            Progress(pProg, 100);
        }

        // Renderer stand-in: each page is a white image of the page's size at ImageHDPI x ImageVDPI; the pages
        // are stacked top to bottom in one image of the ImageFileFormat (BMP, GIF, JPEG, PNG or TIFF).
        internal static void ExportImage(IPDFConverter* pConv, string sPath, CIStreamWrapper* pStream, ulong iPageIndex, ulong iPages, CNPDFProgressWrapper* pProg)
        {
            PdfDocument pPdf = ConverterDocument(pConv);
            CheckPages(pPdf, iPageIndex, iPages);
            PDF_IMAGEFILEFORMAT eFormat = Get<PDF_IMAGEFILEFORMAT>(pConv, "ImageFileFormat");
            ImageFormat pFormat = eFormat == PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_BMP ? ImageFormat.Bmp : eFormat == PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_GIF ? ImageFormat.Gif
                : eFormat == PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_JPEG ? ImageFormat.Jpeg : eFormat == PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_PNG ? ImageFormat.Png
                : eFormat == PDF_IMAGEFILEFORMAT.PDF_IMAGEFILE_TIFF ? ImageFormat.Tiff : null;
            if (pFormat == null)
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, eFormat + " images cannot be written");
            }
            Progress(pProg, 0);
            List<Size> sizes = Enumerable.Range((int)iPageIndex, (int)iPages).Select(i => pPdf.Pages[i])
                .Select(p => new Size((int)Math.Round(p.Width.Point / 72 * Get<double>(pConv, "ImageHDPI")), (int)Math.Round(p.Height.Point / 72 * Get<double>(pConv, "ImageVDPI")))).ToList();
            MemoryStream pOut = new MemoryStream();
            using (Bitmap pImage = new Bitmap(sizes.Max(s => s.Width), sizes.Sum(s => s.Height)))
            {
                using (Graphics pDraw = Graphics.FromImage(pImage))
                {
                    int iY = 0;
                    foreach (Size sSize in sizes)
                    {
                        pDraw.FillRectangle(Brushes.White, 0, iY, sSize.Width, sSize.Height);
                        iY += sSize.Height;
                    }
                }
                Encode(pImage, pOut, pFormat, (long)Get<ulong>(pConv, "ImageQuality"));
            }
            Output(sPath, pStream, pOut.ToArray());
            Progress(pProg, 100);
        }
    }
}
