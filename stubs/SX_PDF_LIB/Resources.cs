// Stand-in for the native engine SX_PDF_LIB: layer groups, layers, images, fonts, pictures, embedded files
// and the PDF printer.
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
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

internal class PdfPrinter
{
    internal Bitmap Surface;
    internal Graphics Graphics;
    internal PDF_Rect Size;
    internal IntPtr Hdc;
}

internal static unsafe partial class Engine
{
    private static string PageResource(PdfPage pPage, string sKind, PdfDictionary pObject)
    {
        PdfDictionary pKind = Walk(pPage, "/Resources" + sKind + "/X", true, out _);
        string sName = pKind.Elements.Keys.FirstOrDefault(k => Deref(pKind.Elements[k]) == pObject) ?? "/Sx" + pKind.Elements.Count;
        pKind.Elements[sName] = pObject;
        return sName;
    }

    private static void SetStream(PdfDictionary pStream, string sText)
    {
        SetStream(pStream, s_Latin.GetBytes(sText));
    }

    private static void SetStream(PdfDictionary pStream, byte[] data)
    {
        pStream.Elements.Remove("/Filter");
        pStream.Elements.Remove("/DecodeParms");
        (pStream.Stream ?? pStream.CreateStream(data)).Value = data;
    }

    internal static ulong LayerGroupAdd(ILayerGroups* p, string sName, bool bVisible)
    {
        ILayerGroup* pGroup = Ptr<ILayerGroup>(NewIndirect(Obj<PdfDocument>(p)));
        SetName(pGroup, "/Type", "OCG");
        Set(pGroup, "/Name", sName);
        ListAttach(OCGList(pGroup, "/OCGs"), pGroup);
        OCGSetInList(pGroup, "/Order", true);
        OCGSetInList(pGroup, "/OFF", !bVisible);
        return LayerGroupIndex(p, pGroup);
    }

    internal static ILayerGroup* LayerGroupItem(ILayerGroups* p, ulong iIndex)
    {
        return Ptr<ILayerGroup>(At(Dicts(ArrayAt(p, "/OCProperties/OCGs")), iIndex));
    }

    internal static ulong LayerGroupIndex(ILayerGroups* p, ILayerGroup* pGroup)
    {
        return (ulong)Dicts(ArrayAt(p, "/OCProperties/OCGs")).IndexOf(Obj<PdfDictionary>(pGroup));
    }

    private static void* OCGList(void* pGroup, string sList)
    {
        return ListAt<ILayerGroupsList>(Ptr<IDocument>(DocumentOf(Obj<PdfDictionary>(pGroup))), "/OCProperties" + sList);
    }

    internal static bool OCGInList(ILayerGroup* p, string sList)
    {
        return ListInList(OCGList(p, "/D" + sList), p);
    }

    internal static void OCGSetInList(ILayerGroup* p, string sList, bool bIn)
    {
        ListDetach(OCGList(p, "/D" + sList), p);
        if (bIn)
        {
            ListAttach(OCGList(p, "/D" + sList), p);
        }
    }

    internal static void LayerGroupRemove(ILayerGroups* p, ulong iIndex, bool bRemoveContent)
    {
        ILayerGroup* pGroup = LayerGroupItem(p, iIndex);
        PdfDictionary pOCG = Obj<PdfDictionary>(pGroup);
        foreach (string sList in "/OCGs /D/ON /D/OFF /D/Locked /D/Order".Split(' '))
        {
            ListDetach(OCGList(pGroup, sList), pGroup);
        }
        foreach (PdfPage pPage in Obj<PdfDocument>(p).Pages)
        {
            PdfDictionary pMarks = Walk(pPage, "/Resources/Properties/X", false, out _);
            foreach (PdfDictionary pStream in Dicts(pPage.Contents).Where(s => pMarks != null))
            {
                SetStream(pStream, Regex.Replace(s_Latin.GetString(pStream.Stream.UnfilteredValue), "/OC\\s*(/\\S+)\\s*BDC(.*?)EMC", m => Deref(pMarks.Elements[m.Groups[1].Value]) != pOCG ? m.Value : bRemoveContent ? "" : m.Groups[2].Value, RegexOptions.Singleline));
            }
        }
        foreach (PdfDictionary pDict in Obj<PdfDocument>(p).Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => Deref(d.Elements["/OC"]) == pOCG))
        {
            pDict.Elements.Remove("/OC");
            if (bRemoveContent && pDict.Stream != null)
            {
                SetStream(pDict, "");
            }
        }
    }

    private static PdfDictionary AddDrawing(PdfPage pPage, Bitmap pBitmap, PDF_Rect sRect)
    {
        PdfDictionary pXObject = NewIndirect(DocumentOf(pPage)), pStream = pPage.Contents.AppendContent();
        pXObject.Elements.SetName("/Subtype", "/Form");
        SetStream(pXObject, "");
        if (pBitmap != null)
        {
            SetImage(Ptr<IImageItem>(pXObject), pBitmap, null);
        }
        Walk(pStream, "/AP/N", true, out string sLast).Elements[sLast] = pXObject;
        Place(Ptr<ILayer>(pStream), sRect, null);
        return pStream;
    }

    internal static void Place(void* p, PDF_Rect r, ILayerGroup* pGroup)
    {
        PdfDictionary pStream = Obj<PdfDictionary>(p);
        PdfPage pPage = DocumentOf(pStream).Pages.Cast<PdfPage>().First(g => Dicts(g.Contents).Contains(pStream));
        PdfDictionary pXObject = Obj<PdfDictionary>(PictureImage((IPicture*)p));
        double w = r.dRight - r.dLeft, h = r.dTop - r.dBottom;
        bool bImage = Get<string>(p, "/AP/N/Subtype") == "Image";
        Set(p, "/Rect", r);
        pXObject.Elements["/BBox"] = Array(0, 0, w, h);
        string sDraw = FormattableString.Invariant($"q {(bImage ? w : 1):0.###} 0 0 {(bImage ? h : 1):0.###} {r.dLeft:0.###} {r.dBottom:0.###} cm {PageResource(pPage, "/XObject", pXObject)} Do Q");
        SetLink(pStream, "/OC", Obj<PdfDictionary>(pGroup));
        if (pGroup != null)
        {
            sDraw = "/OC " + PageResource(pPage, "/Properties", Obj<PdfDictionary>(pGroup)) + " BDC " + sDraw + " EMC";
        }
        SetStream(pStream, sDraw);
    }

    internal static ILayer* LayerAdd(ILayers* p)
    {
        return Ptr<ILayer>(AddDrawing(Obj<PdfPage>(p), null, Get<PDF_Rect>(p, "/MediaBox")));
    }

    internal static ILayerGroup* LayerGroupOf(ILayer* p)
    {
        return Ptr<ILayerGroup>(Deref(Obj<PdfDictionary>(p).Elements["/OC"]));
    }

    private static List<PdfDictionary> Pictures(void* pPage)
    {
        return Dicts(Obj<PdfPage>(pPage).Contents).Where(s => Get<string>(Ptr<IPicture>(s), "/AP/N/Subtype") == "Image").ToList();
    }

    internal static ulong PictureAdd(IPictures* p, Bitmap pBitmap)
    {
        PDF_Rect r = Get<PDF_Rect>(p, "/MediaBox");
        r.dRight = r.dLeft + pBitmap.Width;
        r.dBottom = r.dTop - pBitmap.Height;
        return PictureIndex(p, Ptr<IPicture>(AddDrawing(Obj<PdfPage>(p), pBitmap, r)));
    }

    internal static ulong PictureCount(IPictures* p)
    {
        return (ulong)Pictures(p).Count;
    }

    internal static IPicture* PictureItem(IPictures* p, ulong iIndex)
    {
        return Ptr<IPicture>(At(Pictures(p), iIndex));
    }

    internal static ulong PictureIndex(IPictures* p, IPicture* pPicture)
    {
        return (ulong)Pictures(p).IndexOf(Obj<PdfDictionary>(pPicture));
    }

    internal static void PictureRemove(IPictures* p, ulong iIndex)
    {
        PdfDictionary pStream = At(Pictures(p), iIndex);
        Walk(Obj(p), "/Resources/XObject/X", true, out _).Elements.Remove(PageResource(Obj<PdfPage>(p), "/XObject", Obj<PdfDictionary>(PictureImage(Ptr<IPicture>(pStream)))));
        Obj<PdfPage>(p).Contents.Elements.Remove(pStream.Reference);
    }

    internal static PDF_Quad PictureQuad(IPicture* p)
    {
        return Quad(Get<PDF_Rect>(p, "/Rect"));
    }

    internal static IImageItem* PictureImage(IPicture* p)
    {
        return Ptr<IImageItem>(Deref(Walk(Obj(p), "/AP/N", false, out string sLast).Elements[sLast]));
    }

    internal static ulong ResourceCount(void* pDoc, string sKind, bool bRescan)
    {
        if (bRescan || Get<object>(pDoc, sKind) == null)
        {
            Set(pDoc, sKind, Obj<PdfDocument>(pDoc).Internals.GetClosure(Obj<PdfDocument>(pDoc).Pages).OfType<PdfDictionary>().Where(d => "" + d.Elements[sKind == "Image" ? "/Subtype" : "/Type"] == "/" + sKind && "" + d.Elements["/Subtype"] != "/Type0").ToList());
        }
        return (ulong)Get<List<PdfDictionary>>(pDoc, sKind).Count;
    }

    internal static T* ResourceItem<T>(void* pDoc, string sKind, ulong iIndex) where T : unmanaged
    {
        ResourceCount(pDoc, sKind, false);
        return Ptr<T>(At(Get<List<PdfDictionary>>(pDoc, sKind), iIndex));
    }

    private static readonly string[] s_ImageFilters = "- RAW RunLengthDecode FlateDecode DCTDecode JPXDecode LZWDecode CCITTFaxDecode JBIG2Decode".Split(' ');

    internal static PDF_ImageFormat ImageFormatOf(IImageItem* p)
    {
        PDF_IMAGE_FORMAT eFormat = (PDF_IMAGE_FORMAT)Math.Max(0, System.Array.IndexOf(s_ImageFilters, Get<string>(p, "/Filter") ?? "RAW"));
        byte[] data = Obj<PdfDictionary>(p).Stream.Value;
        int i = 2;
        while (i + 4 < data.Length && data[i + 1] != 0xDB)
        {
            i += 2 + (data[i + 2] << 8 | data[i + 3]);
        }
        int iWide = data.ElementAtOrDefault(i + 4) >> 4 & 1;
        double dScale = data.Skip(i + 5).Take(64 << iWide).Select((b, k) => b << 8 * iWide * (1 - k % 2)).Sum() / 36.88;
        return new PDF_ImageFormat { eFormat = eFormat, iQuality = eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG ? (ulong)Math.Round(dScale > 100 ? 5000 / dScale : 100 - dScale / 2) : 0 };
    }

    internal static Bitmap ImageBitmap(IImageItem* p)
    {
        if (Get<string>(p, "/Filter") == "DCTDecode")
        {
            return new Bitmap(new MemoryStream(Obj<PdfDictionary>(p).Stream.Value));
        }
        byte[] data = Obj<PdfDictionary>(p).Stream.UnfilteredValue;
        int w = Get<int>(p, "/Width"), h = Get<int>(p, "/Height"), n = data.Length / (w * h);
        if (Get<int>(p, "/BitsPerComponent") != 8 || (n != 1 && n != 3) || ("" + Get<string>(p, "/ColorSpace")).Contains("Indexed"))
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "the image cannot be decoded");
        }
        Bitmap pBitmap = new(w, h);
        for (int i = 0; i < w * h; i++)
        {
            pBitmap.SetPixel(i % w, i / w, Color.FromArgb(data[i * n], data[i * n + n / 2], data[i * n + n - 1]));
        }
        return pBitmap;
    }

    internal static void SetImage(IImageItem* p, Bitmap pBitmap, PDF_ImageFormat? sFormat)
    {
        PdfDictionary pImage = Obj<PdfDictionary>(p);
        PDF_ImageFormat sFmt = sFormat ?? Get<PDF_ImageFormat>(Ptr<IImages>(DocumentOf(pImage)), "ImageFormat");
        MemoryStream pData = new();
        pBitmap.Save(pData, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == (sFmt.eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG ? ImageFormat.Jpeg : ImageFormat.Bmp).Guid), sFmt.iQuality > 0 ? new EncoderParameters { Param = { [0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)sFmt.iQuality) } } : null);
        PdfSharp.Pdf.Advanced.PdfImage pNew = new(DocumentOf(pImage), XImage.FromStream(pData));
        pImage.Elements.Clear();
        SetStream(pImage, pNew.Stream.Value);
        foreach (string sKey in pNew.Elements.Keys)
        {
            pImage.Elements[sKey] = pNew.Elements[sKey];
        }
        if (sFmt.eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_RAW)
        {
            SetStream(pImage, pImage.Stream.UnfilteredValue);
        }
    }

    internal static List<string> FontFileKeys(IFontItem* p)
    {
        return (Walk(Obj(p), "/FontDescriptor/X", false, out _)?.Elements.Keys ?? new string[0]).Where(k => k.StartsWith("/FontFile")).ToList();
    }

    internal static string FontFace(IFontItem* p)
    {
        return Regex.Replace(Get<string>(p, "/BaseFont") ?? "", "^[A-Z]{6}\\+", "");
    }

    private static readonly string[] s_FontTypes = "Type1 MMType1 TrueType Type3 - CIDFontType0 CIDFontType2".Split(' ');

    internal static PDF_FONT_TYPE FontType(IFontItem* p)
    {
        int i = System.Array.IndexOf(s_FontTypes, Get<string>(p, "/Subtype"));
        return (PDF_FONT_TYPE)(i == 1 ? 0 : i);
    }

    internal static void SetFontEmbedded(IFontItem* p, bool bEmbedded)
    {
        GdiInterop.LOGFONT sFont = FontLogFont(p);
        if (!bEmbedded)
        {
            FontFileKeys(p).ForEach(k => Set<string>(p, "/FontDescriptor" + k, null));
        }
        else if (FontFileKeys(p).Count == 0)
        {
            SetFontFile(p, FontFiles.Find(sFont.lfFaceName, sFont.lfWeight >= 600, sFont.lfItalic != 0));
        }
    }

    internal static void EmbedFonts(IDocument* pDoc)
    {
        PDF_FONT_EMB? eEmbedding = Get<PDF_FONT_EMB?>(pDoc, "FontEmbedding");
        if (eEmbedding < PDF_FONT_EMB.PDF_FONT_EMB_ORIGINAL)
        {
            SaveCopy(Obj<PdfDocument>(pDoc));
            typeof(PdfDocument).GetField("_fontTable", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Obj(pDoc), null);
            ResourceCount(pDoc, "Font", true);
            Get<List<PdfDictionary>>(pDoc, "Font").ForEach(f => SetFontEmbedded(Ptr<IFontItem>(f), eEmbedding == PDF_FONT_EMB.PDF_FONT_EMB_ALL));
        }
    }

    internal static void SetFontFile(IFontItem* p, string sFontFile)
    {
        CIStreamWrapper* pData = CIStreamWrapper.Create(new MemoryStream(ReadFile(sFontFile)));
        SetFontEmbedded(p, false);
        SetData(p, "/FontDescriptor/FontFile2", pData);
        Set(p, "/FontDescriptor/FontFile2/Length1", Get<int>(p, "/FontDescriptor/FontFile2/Length"));
        SetName(p, "/Subtype", FontType(p) >= PDF_FONT_TYPE.PDF_FONT_TYPE1_CID ? "CIDFontType2" : "TrueType");
        SetName(p, "/BaseFont", FontFace(p));
    }

    internal static GdiInterop.LOGFONT FontLogFont(IFontItem* p)
    {
        string sFace = FontFace(p);
        return new GdiInterop.LOGFONT
        {
            lfFaceName = Regex.Replace(sFace, "[,-](Bold|Italic|Oblique|Regular|Roman)+$", ""),
            lfWeight = sFace.Contains("Bold") ? 700 : 400,
            lfItalic = (byte)(sFace.Contains("Italic") || sFace.Contains("Oblique") ? 1 : 0),
            lfCharSet = 1
        };
    }

    internal static void SetFontLogFont(IFontItem* p, GdiInterop.LOGFONT sFont)
    {
        SetName(p, "/BaseFont", (sFont.lfFaceName + "," + (sFont.lfWeight >= 600 ? "Bold" : "") + (sFont.lfItalic != 0 ? "Italic" : "")).TrimEnd(','));
    }

    private static List<PdfDictionary> EmbSpecs(void* pDoc, PdfItem pDrop = null, params PdfItem[] added)
    {
        PdfDictionary pTree = Walk(Obj(pDoc), "/Names/EmbeddedFiles/X", true, out _);
        List<PdfItem> names = TreeNames(pTree).Concat(added).ToList();
        pTree.Elements.Remove("/Kids");
        pTree.Elements["/Names"] = new PdfArray(DocumentOf(pTree), Enumerable.Range(0, names.Count / 2).Where(i => Deref(names[2 * i + 1]) != pDrop).OrderBy(i => Text(names[2 * i]), StringComparer.Ordinal).SelectMany(i => names.Skip(2 * i).Take(2)).ToArray());
        return Dicts(pTree.Elements["/Names"]);
    }

    internal static ulong EmbFileAdd(IEmbFiles* p)
    {
        PdfDictionary pSpec = NewIndirect(Obj<PdfDocument>(p));
        pSpec.Elements.SetName("/Type", "/Filespec");
        EmbSpecs(p, null, ToPdf(""), pSpec);
        return EmbFileIndex(p, Ptr<IEmbFile>(pSpec));
    }

    internal static IEmbFile* EmbFileItem(IEmbFiles* p, ulong iIndex)
    {
        return Ptr<IEmbFile>(At(EmbSpecs(p), iIndex));
    }

    internal static ulong EmbFileIndex(IEmbFiles* p, IEmbFile* pFile)
    {
        return (ulong)EmbSpecs(p).IndexOf(Obj<PdfDictionary>(pFile));
    }

    internal static void EmbFileRemove(IEmbFiles* p, ulong iIndex)
    {
        EmbSpecs(p, At(EmbSpecs(p), iIndex));
    }

    internal static void SetEmbFileName(IEmbFile* p, string sName)
    {
        IDocument* pDoc = Ptr<IDocument>(DocumentOf(Obj<PdfDictionary>(p)));
        EmbSpecs(pDoc, Obj<PdfDictionary>(p));
        EmbSpecs(pDoc, null, ToPdf(sName), Obj<PdfDictionary>(p));
        Set(p, "/F", sName);
        Set(p, "/UF", sName);
    }

    internal static void SetEmbFileData(IEmbFile* p, CIStreamWrapper* pStream)
    {
        SetData(p, "/EF/F", pStream);
        Set(p, "/EF/F/Params/Size", Get<long>(p, "/EF/F/Length"));
        Set(p, "/EF/F/Params/ModDate", DateTime.Now);
    }

    internal static IPDFPrinter* Printer(IDocument* pDoc)
    {
        return (IPDFPrinter*)pDoc;
    }

    internal static void PrinterStartDoc(IPDFPrinter* p)
    {
        Set(p, "Printer", new PdfPrinter());
    }

    private static PdfPrinter PrinterIn(IPDFPrinter* p, bool bPage)
    {
        PdfPrinter pPrinter = Get<PdfPrinter>(p, "Printer");
        if (pPrinter == null || (pPrinter.Surface != null) != bPage)
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, bPage ? "no page started" : "no document started or a page open");
        }
        return pPrinter;
    }

    internal static Graphics PrinterStartPage(IPDFPrinter* p, PDF_Rect sBounds)
    {
        PdfPrinter pPrinter = PrinterIn(p, false);
        pPrinter.Size = sBounds;
        pPrinter.Surface = new((int)((sBounds.dRight - sBounds.dLeft) * 150 / 72) + 1, (int)((sBounds.dTop - sBounds.dBottom) * 150 / 72) + 1);
        pPrinter.Surface.SetResolution(72, 72);
        pPrinter.Graphics = Graphics.FromImage(pPrinter.Surface);
        pPrinter.Graphics.Clear(Color.White);
        pPrinter.Graphics.ScaleTransform(150 / 72f, 150 / 72f);
        return pPrinter.Graphics;
    }

    internal static IntPtr PrinterStartHdcPage(IPDFPrinter* p, PDF_Rect sBounds)
    {
        PrinterStartPage(p, sBounds);
        PdfPrinter pPrinter = Get<PdfPrinter>(p, "Printer");
        pPrinter.Surface.SetResolution(150, 150);
        return pPrinter.Hdc = pPrinter.Graphics.GetHdc();
    }

    internal static PDF_Rect PrinterBounds(Graphics pgrRef)
    {
        return new PDF_Rect { dRight = pgrRef.VisibleClipBounds.Width * 72 / pgrRef.DpiX, dTop = pgrRef.VisibleClipBounds.Height * 72 / pgrRef.DpiY };
    }

    internal static PDF_Rect PrinterBounds(IntPtr hdcRef)
    {
        return PrinterBounds(Graphics.FromHdc(hdcRef));
    }

    internal static void PrinterEndPage(IPDFPrinter* p, CNPDFProgressWrapper* pProg)
    {
        PdfPrinter pPrinter = PrinterIn(p, true);
        if (pPrinter.Hdc != IntPtr.Zero)
        {
            pPrinter.Graphics.ReleaseHdc(pPrinter.Hdc);
        }
        pPrinter.Graphics.Dispose();
        PdfPage pPage = Obj<PdfDocument>(p).AddPage();
        pPage.Elements["/MediaBox"] = ToPdf(pPrinter.Size);
        AddDrawing(pPage, pPrinter.Surface, pPrinter.Size);
        PrinterStartDoc(p);
        Progress(pProg, 100);
    }

    internal static void PrinterEndDoc(IPDFPrinter* p)
    {
        if (Get<PdfPrinter>(p, "Printer")?.Surface != null)
        {
            PrinterEndPage(p, null);
        }
        PrinterIn(p, false);
        Set<PdfPrinter>(p, "Printer", null);
    }
}
