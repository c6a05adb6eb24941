// Stand-in for the native engine SX_PDF_LIB: layer groups, layers, images, fonts, pictures, embedded files
// and the PDF printer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

internal sealed class PdfPrinter
{
    internal PdfDocument Doc;
    internal bool Started;
    internal Bitmap Surface;
    internal Graphics Graphics;
    internal IntPtr Hdc;
    internal PDF_Rect Size;
}

internal static unsafe partial class Engine
{
    private static PdfArray CatalogArray(PdfDocument pDoc, string sPath)
    {
        PdfDictionary pDict = Walk(pDoc, sPath, true, out string sLast);
        return Deref(pDict.Elements[sLast]) as PdfArray ?? (PdfArray)(pDict.Elements[sLast] = new PdfArray(pDoc));
    }

    private static List<PdfItem> Derefs(PdfArray pArray)
    {
        return pArray.Elements.Select(Deref).ToList();
    }

    // Its name in the page's resources of that kind, added when missing (entries are never removed).
    private static string PageResource(PdfPage pPage, string sKind, PdfDictionary pObject)
    {
        PdfDictionary pKind = Walk(pPage, "/Resources" + sKind + "/X", true, out string sLast);
        string sName = pKind.Elements.Keys.FirstOrDefault(k => Deref(pKind.Elements[k]) == pObject) ?? "/Sx" + pKind.Elements.Count;
        pKind.Elements[sName] = pObject.Reference;
        return sName;
    }

    // Through Contents, so that they keep their objects when PDFsharp draws.
    private static List<PdfDictionary> ContentStreams(PdfPage pPage)
    {
        return Derefs(pPage.Contents).OfType<PdfDictionary>().ToList();
    }

    // Latin-1 keeps the bytes.
    private static void SetStream(PdfDictionary pStream, string sText)
    {
        SetStream(pStream, Encoding.GetEncoding(28591).GetBytes(sText));
    }

    private static void SetStream(PdfDictionary pStream, byte[] data)
    {
        pStream.Elements.Remove("/Filter");
        pStream.Elements.Remove("/DecodeParms");
        (pStream.Stream ?? pStream.CreateStream(data)).Value = data;
    }

    // ---- Layer groups: the OCGs of the catalog's /OCProperties; visible: not in /D/OFF.

    internal static ILayerGroups* LayerGroups(IDocument* pDoc)
    {
        return (ILayerGroups*)pDoc;
    }

    internal static ulong LayerGroupAdd(ILayerGroups* p, string sName, bool bVisible)
    {
        PdfDictionary pGroup = NewIndirect(Obj<PdfDocument>(p));
        ILayerGroup* pPtr = Ptr<ILayerGroup>(pGroup);
        pGroup.Elements.SetName("/Type", "/OCG");
        pGroup.Elements["/Name"] = ToPdf(sName);
        ListAttach(OCGList(pPtr, "/OCGs"), pPtr);
        ListAttach(OCGList(pPtr, "/D/Order"), pPtr);
        OCGSetInList(pPtr, "/OFF", !bVisible);
        return LayerGroupIndex(p, pPtr);
    }

    internal static ILayerGroup* LayerGroupItem(ILayerGroups* p, ulong iIndex)
    {
        return Ptr<ILayerGroup>(Deref(At(CatalogArray(Obj<PdfDocument>(p), "/OCProperties/OCGs").Elements, iIndex)));
    }

    internal static ulong LayerGroupIndex(ILayerGroups* p, ILayerGroup* pGroup)
    {
        return (ulong)Derefs(CatalogArray(Obj<PdfDocument>(p), "/OCProperties/OCGs")).IndexOf(Obj<PdfDictionary>(pGroup));
    }

    // An array of /OCProperties as a list.
    private static void* OCGList(void* pGroup, string sList)
    {
        return Ptr<ILayerGroupsList>(CatalogArray(DocumentOf(Obj<PdfDictionary>(pGroup)), "/OCProperties" + sList));
    }

    // sList: "/OFF", "/Locked".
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

    // Drops its marks (/OC marked content, not nested) and /OC entries; with bRemoveContent also what they mark.
    internal static void LayerGroupRemove(ILayerGroups* p, ulong iIndex, bool bRemoveContent)
    {
        ILayerGroup* pGroup = LayerGroupItem(p, iIndex);
        PdfDictionary pOCG = Obj<PdfDictionary>(pGroup);
        foreach (string sList in new[] { "/OCGs", "/D/ON", "/D/OFF", "/D/Locked", "/D/Order" })
        {
            ListDetach(OCGList(pGroup, sList), pGroup);
        }
        foreach (PdfPage pPage in Obj<PdfDocument>(p).Pages)
        {
            PdfDictionary pMarks = Walk(pPage, "/Resources/Properties/X", false, out string sLast) ?? new PdfDictionary();
            foreach (string sMark in pMarks.Elements.Keys.Where(k => Deref(pMarks.Elements[k]) == pOCG).ToList())
            {
                foreach (PdfDictionary pStream in ContentStreams(pPage))
                {
                    SetStream(pStream, Regex.Replace(Encoding.GetEncoding(28591).GetString(pStream.Stream.UnfilteredValue), "/OC\\s*" + Regex.Escape(sMark) + "\\s*BDC(.*?)EMC", bRemoveContent ? "" : "$1", RegexOptions.Singleline));
                }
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

    // ---- Layers and pictures (of ILayers and IPictures, the page): content streams drawing their /AP /N (a
    // form, which the canvas paints, or an image) at their /Rect.

    private static PdfDictionary AddDrawing(PdfPage pPage, PdfDictionary pXObject, PDF_Rect sRect)
    {
        PdfDictionary pStream = pPage.Contents.AppendContent();
        Walk(pStream, "/AP/N", true, out string sLast).Elements[sLast] = pXObject.Reference;
        Place(Ptr<ILayer>(pStream), sRect, null);
        return pStream;
    }

    internal static void Place(void* p, PDF_Rect r, ILayerGroup* pGroup)
    {
        PdfDictionary pStream = Obj<PdfDictionary>(p);
        PdfPage pPage = DocumentOf(pStream).Pages.Cast<PdfPage>().First(g => ContentStreams(g).Contains(pStream));
        PdfDictionary pXObject = (PdfDictionary)Deref(Walk(pStream, "/AP/N", false, out string sLast).Elements[sLast]);
        bool bImage = Get<string>(p, "/AP/N/Subtype") == "Image";
        Set(p, "/Rect", r);
        pXObject.Elements["/BBox"] = Array(0, 0, r.dRight - r.dLeft, r.dTop - r.dBottom);
        string sDraw = FormattableString.Invariant($"q {(bImage ? r.dRight - r.dLeft : 1):0.###} 0 0 {(bImage ? r.dTop - r.dBottom : 1):0.###} {r.dLeft:0.###} {r.dBottom:0.###} cm {PageResource(pPage, "/XObject", pXObject)} Do Q");
        pStream.Elements.Remove("/OC");
        if (pGroup != null)
        {
            pStream.Elements["/OC"] = Obj<PdfDictionary>(pGroup).Reference;
            sDraw = "/OC " + PageResource(pPage, "/Properties", Obj<PdfDictionary>(pGroup)) + " BDC " + sDraw + " EMC";
        }
        SetStream(pStream, sDraw);
    }

    internal static ILayer* LayerAdd(ILayers* p)
    {
        PdfDictionary pForm = NewIndirect(DocumentOf(Obj<PdfPage>(p)));
        pForm.Elements.SetName("/Subtype", "/Form");
        SetStream(pForm, "");
        return Ptr<ILayer>(AddDrawing(Obj<PdfPage>(p), pForm, Get<PDF_Rect>(p, "/MediaBox")));
    }

    internal static ILayerGroup* LayerGroupOf(ILayer* p)
    {
        return Ptr<ILayerGroup>(Deref(Obj<PdfDictionary>(p).Elements["/OC"]));
    }

    private static List<PdfDictionary> Pictures(void* pPage)
    {
        return ContentStreams(Obj<PdfPage>(pPage)).Where(s => Get<string>(Ptr<IPicture>(s), "/AP/N/Subtype") == "Image").ToList();
    }

    private static ulong AddPicture(PdfPage pPage, Bitmap pBitmap, PDF_Rect sRect)
    {
        PdfDictionary pImage = NewIndirect(DocumentOf(pPage));
        SetImage(Ptr<IImageItem>(pImage), pBitmap, null);
        PdfDictionary pStream = AddDrawing(pPage, pImage, sRect);
        return (ulong)Pictures(Ptr<IPage>(pPage)).IndexOf(pStream);
    }

    // At the top left, a point a pixel.
    internal static ulong PictureAdd(IPictures* p, Bitmap pBitmap)
    {
        PDF_Rect r = Get<PDF_Rect>(p, "/MediaBox");
        return AddPicture(Obj<PdfPage>(p), pBitmap, new PDF_Rect { dLeft = r.dLeft, dTop = r.dTop, dRight = r.dLeft + pBitmap.Width, dBottom = r.dTop - pBitmap.Height });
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
        Obj<PdfPage>(p).Contents.Elements.Remove(At(Pictures(p), iIndex).Reference);
    }

    internal static PDF_Quad PictureQuad(IPicture* p)
    {
        return Quad(Get<PDF_Rect>(p, "/Rect"));
    }

    internal static IImageItem* PictureImage(IPicture* p)
    {
        return Ptr<IImageItem>(Deref(Walk(Obj(p), "/AP/N", false, out string sLast).Elements[sLast]));
    }

    // ---- Images and fonts (of IImages and IFonts, the document): those among its objects (Type0 fonts: their
    // descendants) at the first call or the last Refresh.

    internal static IImages* Images(IDocument* pDoc)
    {
        return (IImages*)pDoc;
    }

    internal static IFonts* Fonts(IDocument* pDoc)
    {
        return (IFonts*)pDoc;
    }

    private static List<PdfDictionary> Scanned(void* pDoc, string sKind, bool bRescan)
    {
        if (bRescan || Get<object>(pDoc, sKind) == null)
        {
            Set(pDoc, sKind, Obj<PdfDocument>(pDoc).Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => sKind == "Image" ? "" + d.Elements["/Subtype"] == "/Image" : "" + d.Elements["/Type"] == "/Font" && "" + d.Elements["/Subtype"] != "/Type0").ToList());
        }
        return Get<List<PdfDictionary>>(pDoc, sKind);
    }

    internal static ulong ResourceCount(void* pDoc, string sKind, bool bRescan)
    {
        return (ulong)Scanned(pDoc, sKind, bRescan).Count;
    }

    internal static T* ResourceItem<T>(void* pDoc, string sKind, ulong iIndex) where T : unmanaged
    {
        return Ptr<T>(At(Scanned(pDoc, sKind, false), iIndex));
    }

    // By PDF_IMAGE_FORMAT value.
    private static readonly string[] s_ImageFilters = { "-", null, "RunLengthDecode", "FlateDecode", "DCTDecode", "JPXDecode", "LZWDecode", "CCITTFaxDecode", "JBIG2Decode" };

    internal static PDF_ImageFormat ImageFormatOf(IImageItem* p)
    {
        return new PDF_ImageFormat { eFormat = (PDF_IMAGE_FORMAT)Math.Max(0, System.Array.IndexOf(s_ImageFilters, Get<string>(p, "/Filter"))) };
    }

    // JPEG, or 8-bit Gray or RGB samples.
    internal static Bitmap ImageBitmap(IImageItem* p)
    {
        PdfDictionary pImage = Obj<PdfDictionary>(p);
        if (Get<string>(p, "/Filter") == "DCTDecode")
        {
            return new Bitmap(new MemoryStream(pImage.Stream.Value));
        }
        byte[] data = pImage.Stream.UnfilteredValue;
        int w = Get<int>(p, "/Width"), h = Get<int>(p, "/Height"), n = data.Length / (w * h);
        if (Get<int>(p, "/BitsPerComponent") != 8 || (n != 1 && n != 3) || ("" + Get<string>(p, "/ColorSpace")).Contains("Indexed"))
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "the image cannot be decoded");
        }
        Bitmap pBitmap = new Bitmap(w, h);
        for (int i = 0; i < w * h; i++)
        {
            pBitmap.SetPixel(i % w, i / w, Color.FromArgb(data[i * n], data[i * n + n / 2], data[i * n + n - 1]));
        }
        return pBitmap;
    }

    // In the format given, else the document's (IImages.Format): JPG (default quality), RAW, else Flate.
    internal static void SetImage(IImageItem* p, Bitmap pBitmap, PDF_ImageFormat? sFormat)
    {
        PdfDictionary pImage = Obj<PdfDictionary>(p);
        PDF_IMAGE_FORMAT eFormat = (sFormat ?? Get<PDF_ImageFormat>(Ptr<IImages>(DocumentOf(pImage)), "ImageFormat")).eFormat;
        MemoryStream pData = new MemoryStream();
        pBitmap.Save(pData, eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG ? ImageFormat.Jpeg : ImageFormat.Bmp);
        PdfImage pNew = new PdfImage(DocumentOf(pImage), XImage.FromStream(pData));
        pImage.Elements.Clear();
        foreach (string sKey in pNew.Elements.Keys)
        {
            pImage.Elements[sKey] = pNew.Elements[sKey];
        }
        (pImage.Stream ?? pImage.CreateStream(pNew.Stream.Value)).Value = pNew.Stream.Value;
        if (eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_RAW)
        {
            SetStream(pImage, pImage.Stream.UnfilteredValue);
        }
    }

    internal static List<string> FontFileKeys(IFontItem* p)
    {
        PdfDictionary pDescriptor = Deref(Obj<PdfDictionary>(p).Elements["/FontDescriptor"]) as PdfDictionary ?? new PdfDictionary();
        return pDescriptor.Elements.Keys.Where(k => k.StartsWith("/FontFile")).ToList();
    }

    internal static string FontFace(IFontItem* p)
    {
        return Regex.Replace(Get<string>(p, "/BaseFont") ?? "", "^[A-Z]{6}\\+", "");
    }

    // By PDF_FONT_TYPE value (MMType1 is Type1).
    private static readonly string[] s_FontTypes = { "Type1", "MMType1", "TrueType", "Type3", null, "CIDFontType0", "CIDFontType2" };

    internal static PDF_FONT_TYPE FontType(IFontItem* p)
    {
        int i = System.Array.IndexOf(s_FontTypes, Get<string>(p, "/Subtype"));
        return (PDF_FONT_TYPE)(i == 1 ? 0 : i);
    }

    // Embedded: the machine's file of its face.
    internal static void SetFontEmbedded(IFontItem* p, bool bEmbedded)
    {
        GdiInterop.LOGFONT sFont = FontLogFont(p);
        if (bEmbedded && FontFileKeys(p).Count == 0)
        {
            SetFontFile(p, FontFiles.Find(sFont.lfFaceName, sFont.lfWeight >= 600, sFont.lfItalic != 0));
        }
        foreach (string sKey in bEmbedded ? new List<string>() : FontFileKeys(p))
        {
            Set<string>(p, "/FontDescriptor" + sKey, null);
        }
    }

    internal static void SetFontFile(IFontItem* p, string sFontFile)
    {
        CIStreamWrapper* pData = CIStreamWrapper.Create(new MemoryStream(ReadFile(sFontFile)));
        SetFontEmbedded(p, false);
        SetData(p, "/FontDescriptor/FontFile2", pData);
        Set(p, "/FontDescriptor/FontFile2/Length1", Get<int>(p, "/FontDescriptor/FontFile2/Length"));
        Obj<PdfDictionary>(p).Elements.SetName("/Subtype", FontType(p) >= PDF_FONT_TYPE.PDF_FONT_TYPE1_CID ? "/CIDFontType2" : "/TrueType");
        Obj<PdfDictionary>(p).Elements.SetName("/BaseFont", "/" + FontFace(p));
    }

    // From its name ("Face,BoldItalic", "Face-Oblique").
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
        Obj<PdfDictionary>(p).Elements.SetName("/BaseFont", "/" + sFont.lfFaceName + ("," + (sFont.lfWeight >= 600 ? "Bold" : "") + (sFont.lfItalic != 0 ? "Italic" : "")).TrimEnd(','));
    }

    // ---- Embedded files (of IEmbFiles, the document): the specifications in the /EmbeddedFiles name tree.

    internal static IEmbFiles* EmbFiles(IDocument* pDoc)
    {
        return (IEmbFiles*)pDoc;
    }

    private static PdfArray EmbNames(void* pDoc)
    {
        return CatalogArray(Obj<PdfDocument>(pDoc), "/Names/EmbeddedFiles/Names");
    }

    private static List<PdfItem> EmbSpecs(void* pDoc)
    {
        return Derefs(EmbNames(pDoc)).Where((e, i) => i % 2 == 1).ToList();
    }

    internal static ulong EmbFileAdd(IEmbFiles* p)
    {
        PdfDictionary pSpec = NewIndirect(Obj<PdfDocument>(p));
        pSpec.Elements.SetName("/Type", "/Filespec");
        EmbNames(p).Elements.Add(ToPdf(""));
        EmbNames(p).Elements.Add(pSpec.Reference);
        return (ulong)EmbSpecs(p).Count - 1;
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
        At(EmbSpecs(p), iIndex);
        EmbNames(p).Elements.RemoveAt((int)iIndex * 2);
        EmbNames(p).Elements.RemoveAt((int)iIndex * 2);
    }

    internal static void SetEmbFileName(IEmbFile* p, string sName)
    {
        PdfArray pNames = EmbNames(Ptr<IDocument>(DocumentOf(Obj<PdfDictionary>(p))));
        Set(p, "/F", sName);
        Set(p, "/UF", sName);
        pNames.Elements[Derefs(pNames).IndexOf(Obj<PdfDictionary>(p)) - 1] = ToPdf(sName);
    }

    internal static void SetEmbFileData(IEmbFile* p, CIStreamWrapper* pStream)
    {
        SetData(p, "/EF/F", pStream);
        Set(p, "/EF/F/Params/Size", Get<long>(p, "/EF/F/Length"));
        Set(p, "/EF/F/Params/ModDate", DateTime.Now);
    }

    // ---- The PDF printer (of IPDFPrinter, kept by the document): its surface is a Graphics (or HDC) over a
    // white Bitmap of the page at 150 dpi, which EndPage places as a picture filling a new page.

    internal static IPDFPrinter* Printer(IDocument* pDoc)
    {
        Set(pDoc, "Printer", Get<PdfPrinter>(pDoc, "Printer") ?? new PdfPrinter { Doc = Obj<PdfDocument>(pDoc) });
        return Ptr<IPDFPrinter>(Get<PdfPrinter>(pDoc, "Printer"));
    }

    internal static void PrinterStartDoc(IPDFPrinter* p)
    {
        Obj<PdfPrinter>(p).Started = true;
    }

    // It must have a document started and a page started (bPage) or none.
    private static PdfPrinter PrinterIn(IPDFPrinter* p, bool bPage)
    {
        PdfPrinter pPrinter = Obj<PdfPrinter>(p);
        if (!pPrinter.Started || (pPrinter.Surface != null) != bPage)
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, bPage ? "no page started" : "no document started, or a page not ended");
        }
        return pPrinter;
    }

    // Drawn on in points: a Bitmap that says 72 dpi, scaled to 150 dpi. Its page's box is the bounds.
    internal static Graphics PrinterStartPage(IPDFPrinter* p, PDF_Rect sBounds)
    {
        PdfPrinter pPrinter = PrinterIn(p, false);
        pPrinter.Size = sBounds;
        pPrinter.Surface = new Bitmap((int)((sBounds.dRight - sBounds.dLeft) * 150 / 72) + 1, (int)((sBounds.dTop - sBounds.dBottom) * 150 / 72) + 1);
        pPrinter.Surface.SetResolution(72, 72);
        pPrinter.Graphics = Graphics.FromImage(pPrinter.Surface);
        pPrinter.Graphics.Clear(Color.White);
        pPrinter.Graphics.ScaleTransform(150 / 72f, 150 / 72f);
        return pPrinter.Graphics;
    }

    internal static IntPtr PrinterStartHdcPage(IPDFPrinter* p, PDF_Rect sBounds)
    {
        return Obj<PdfPrinter>(p).Hdc = PrinterStartPage(p, sBounds).GetHdc();
    }

    // The size in points of a reference surface.
    internal static PDF_Rect PrinterBounds(Graphics pgrRef)
    {
        return new PDF_Rect { dRight = pgrRef.VisibleClipBounds.Width * 72 / pgrRef.DpiX, dTop = pgrRef.VisibleClipBounds.Height * 72 / pgrRef.DpiY };
    }

    internal static PDF_Rect PrinterBounds(IntPtr hdcRef)
    {
        using (Graphics pgrRef = Graphics.FromHdc(hdcRef))
        {
            return PrinterBounds(pgrRef);
        }
    }

    internal static void PrinterEndPage(IPDFPrinter* p, CNPDFProgressWrapper* pProg)
    {
        PdfPrinter pPrinter = PrinterIn(p, true);
        if (pPrinter.Hdc != IntPtr.Zero)
        {
            pPrinter.Graphics.ReleaseHdc(pPrinter.Hdc);
            pPrinter.Hdc = IntPtr.Zero;
        }
        pPrinter.Graphics.Dispose();
        PdfPage pPage = pPrinter.Doc.AddPage();
        pPage.Elements["/MediaBox"] = ToPdf(pPrinter.Size);
        AddPicture(pPage, pPrinter.Surface, pPrinter.Size);
        pPrinter.Surface.Dispose();
        pPrinter.Surface = null;
        Progress(pProg, 100);
    }

    internal static void PrinterEndDoc(IPDFPrinter* p)
    {
        if (Obj<PdfPrinter>(p).Surface != null)
        {
            PrinterEndPage(p, null);
        }
        PrinterIn(p, false).Started = false;
    }
}
