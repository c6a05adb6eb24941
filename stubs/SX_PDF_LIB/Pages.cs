// Stand-in for the native engine SX_PDF_LIB: pages; drawing and thumbnails are white stand-ins.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.Native;
using Map = System.Collections.Generic.Dictionary<PdfSharp.Pdf.PdfObject, PdfSharp.Pdf.PdfObject>;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    private static readonly string[] s_LabelStyles = { "", "/D", "/R", "/r", "/A", "/a" };

    internal static IPage* Page(IPages* pPages, ulong iIndex)
    {
        return Ptr<IPage>(At(Obj<PdfDocument>(pPages).Pages, iIndex));
    }

    internal static ulong PageIndex(IPages* pPages, IPage* pPage)
    {
        return (ulong)Obj<PdfDocument>(pPages).Pages.ToList<PdfPage>().IndexOf(Obj<PdfPage>(pPage));
    }

    internal static PDF_Size PageSize(IPage* pPage)
    {
        return new PDF_Size { dWidth = Obj<PdfPage>(pPage).MediaBox.Width, dHeight = Obj<PdfPage>(pPage).MediaBox.Height };
    }

    internal static XSize TurnedSize(PdfPage pPage, int iRotation)
    {
        return (pPage.Rotate + iRotation) % 180 == 0 ? pPage.MediaBox.Size : new XSize(pPage.MediaBox.Height, pPage.MediaBox.Width);
    }

    internal static void SetPageSize(IPage* pPage, double dWidth, double dHeight)
    {
        Obj<PdfPage>(pPage).MediaBox = new PdfRectangle(Obj<PdfPage>(pPage).MediaBox.Location, new XSize(dWidth, dHeight));
    }

    internal static ulong NewPage(IPages* pPages, ulong iBeforePage, double dWidth, double dHeight)
    {
        if (iBeforePage > Get<ulong>(pPages, "/Pages/Count"))
        {
            throw OutOfRange(iBeforePage);
        }
        Obj<PdfDocument>(pPages).Pages.Insert((int)iBeforePage).MediaBox = new PdfRectangle(new XRect(0, 0, dWidth, dHeight));
        return iBeforePage;
    }

    internal static ulong MovePage(IPages* pPages, ulong iMovePage, ulong iBeforePage)
    {
        ulong iNew = iBeforePage > iMovePage ? iBeforePage - 1 : iBeforePage;
        Page(pPages, Math.Max(iMovePage, iNew));
        Obj<PdfDocument>(pPages).Pages.MovePage((int)iMovePage, (int)iNew);
        return iNew;
    }

    internal static void RemovePage(IPages* pPages, ulong iIndex)
    {
        Obj<PdfDocument>(pPages).Pages.Remove(Obj<PdfPage>(Page(pPages, iIndex)));
    }

    [DllImport("libc")]
    private static extern int msync(IntPtr pAddress, UIntPtr iLength, int iFlags);

    // libgdiplus crashes on a handle that is not a metafile: mapped memory of image kind 2.
    internal static ulong InsertMetafile(IPages* pPages, ulong iBeforePage, Metafile pMetafile, IntPtr hEMF, bool bEnhanced, CNPDFProgressWrapper* pProg)
    {
        int iPage = Environment.SystemPageSize;
        if (pMetafile == null && (hEMF.ToInt64() < iPage || msync(new IntPtr(hEMF.ToInt64() & -iPage), (UIntPtr)(uint)(2 * iPage), 1) != 0 || Marshal.ReadInt32(hEMF) != 2))
        {
            throw Fail(PDFExceptionType.PDF_BADHANDLE, "not a metafile handle");
        }
        MemoryStream pPng = new MemoryStream();
        try
        {
            pMetafile ??= bEnhanced ? new Metafile(hEMF, false) : new Metafile(hEMF, new WmfPlaceableFileHeader());
            new Bitmap(pMetafile).Save(pPng, ImageFormat.Png);
        }
        catch (Exception e)
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, e.Message);
        }
        using (XGraphics pGfx = XGraphics.FromPdfPage(Obj<PdfPage>(Page(pPages, NewPage(pPages, iBeforePage, pMetafile.PhysicalDimension.Width * 72 / 2540, pMetafile.PhysicalDimension.Height * 72 / 2540)))))
        {
            pGfx.DrawImage(XImage.FromStream(pPng), new XRect(pGfx.PageSize));
        }
        Progress(pProg, 100);
        return iBeforePage;
    }

    internal static void PrepareCombine(IDocument* pDoc)
    {
        Set(pDoc, "Imported", new Map());
    }

    internal static void Combine(IDocument* pDoc, IDocument* pSource, int eFlags)
    {
        Obj<PdfDocument>(pSource).Pages.ToList<PdfPage>().ForEach(p => CopyPage((IPages*)pDoc, Get<ulong>(pDoc, "/Pages/Count"), Ptr<IPage>(p), (PDF_ANNOTATION_TYPE)eFlags, null));
    }

    internal static ulong CopyPage(IPages* pPages, ulong iBeforePage, IPage* pSourcePage, PDF_ANNOTATION_TYPE eOptions, CNPDFProgressWrapper* pProg)
    {
        PdfPage pSource = Obj<PdfPage>(pSourcePage), pPage = Obj<PdfPage>(Page(pPages, NewPage(pPages, iBeforePage, 0, 0)));
        Map pMap = ImportMap(pSource, pPage);
        Fill(pPage, pSource, pMap);
        pPage.MediaBox = pPage.MediaBox;
        CopyAnnotations(pSource, pPage, eOptions, pMap);
        Progress(pProg, 100);
        return iBeforePage;
    }

    private static Map ImportMap(PdfPage pSource, PdfPage pPage)
    {
        object pFonts = typeof(PdfDocument).GetField("_fontTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DocumentOf(pSource));
        pFonts?.GetType().GetMethod("PrepareForSave").Invoke(pFonts, null);
        Map pMap = Get<Map>(Ptr<IDocument>(DocumentOf(pPage)), "Imported") ?? new Map();
        pMap[pSource] = pPage;
        return pMap;
    }

    private static PdfItem Clone(PdfItem pItem, PdfDocument pDoc, Map pMap)
    {
        PdfObject pSource = Deref(pItem) as PdfObject, pCopy = null;
        if (pSource == null || pMap.TryGetValue(pSource, out pCopy) || (pItem != pSource && DocumentOf(pSource) == pDoc))
        {
            return pCopy ?? pItem;
        }
        if (pSource is PdfPage or PdfPages or not (PdfDictionary or PdfArray))
        {
            return PdfNull.Value;
        }
        pCopy = pSource is PdfArray ? new PdfArray(pDoc) : new PdfDictionary(pDoc);
        if (pItem != pSource)
        {
            pDoc.Internals.AddObject(pCopy);
            pMap[pSource] = pCopy;
        }
        Fill(pCopy, pSource, pMap);
        return pCopy;
    }

    private static void Fill(PdfObject pCopy, PdfObject pSource, Map pMap)
    {
        PdfDictionary pDict = pSource as PdfDictionary;
        (pSource as PdfArray)?.Elements.ToList().ForEach(p => ((PdfArray)pCopy).Elements.Add(Clone(p, DocumentOf(pCopy), pMap)));
        pDict?.Elements.Keys.Where(k => !(pCopy is PdfPage && k is "/Parent" or "/Annots")).ToList().ForEach(k => ((PdfDictionary)pCopy).Elements[k] = Clone(pDict.Elements[k], DocumentOf(pCopy), pMap));
        if (pDict?.Stream != null)
        {
            ((PdfDictionary)pCopy).CreateStream(pDict.Stream.Value);
        }
    }

    private static List<PdfDictionary> CopyAnnotations(PdfPage pSource, PdfPage pPage, PDF_ANNOTATION_TYPE eKinds, Map pMap)
    {
        List<PdfDictionary> annots = Dicts(pSource.Elements["/Annots"]).FindAll(a => (AnnotType(Ptr<IAnnotation>(a)) & eKinds) != 0), copies = annots.ConvertAll(a => (PdfDictionary)(pMap[a] = NewIndirect(DocumentOf(pPage))));
        annots.ForEach(a => Fill(pMap[a], a, pMap));
        copies.ForEach(ArrayAt(Ptr<IPage>(pPage), "/Annots").Elements.Add);
        return copies;
    }

    internal static ulong MergePage(IPages* pPages, ulong iBackgroundPage, IPage* pForegroundPage, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, CNPDFProgressWrapper* pProg, void* pLayerGroup, bool bToBack)
    {
        PdfPage pPage = Obj<PdfPage>(Page(pPages, iBackgroundPage)), pForeground = Obj<PdfPage>(pForegroundPage);
        Map pMap = ImportMap(pForeground, pPage);
        PdfDictionary pForm = NewIndirect(DocumentOf(pPage));
        pForm.Elements["/Subtype"] = new PdfName("/Form");
        pForm.Elements["/BBox"] = pForeground.MediaBox;
        pForm.Elements["/Resources"] = Clone(pForeground.Resources, DocumentOf(pPage), pMap);
        string sName = "/SXFm" + pForm.Internals.ObjectNumber;
        if (pLayerGroup != null)
        {
            pForm.Elements["/OC"] = Obj<PdfDictionary>(pLayerGroup);
        }
        pForm.CreateStream(pForeground.Contents.CreateSingleContent().Stream.Value);
        Walk(pPage, "/Resources/XObject/X", true, out _).Elements[sName] = pForm;
        XMatrix m = new XMatrix(dZoom, 0, 0, dZoom, 0, 0);
        m.RotateAppend(-(int)eRotation);
        XRect sBox = XRect.Transform(pForeground.MediaBox.ToXRect(), m);
        m.TranslateAppend(sPos.dX - sBox.X, sPos.dY - sBox.Y);
        WrapContent(Ptr<IPage>(pPage), "");
        AddContent(pPage, !bToBack, "q " + Operator("cm", m.GetElements()) + " " + sName + " Do Q");
        CopyAnnotations(pForeground, pPage, eCopyAnn, pMap).ForEach(a => a.Elements["/Rect"] = new PdfRectangle(XRect.Transform(a.Elements.GetRectangle("/Rect").ToXRect(), m)));
        Progress(pProg, 100);
        return iBackgroundPage;
    }

    private static string Operator(string sOperator, params double[] values)
    {
        return string.Concat(values.Select(d => FormattableString.Invariant($"{d:0.#####} "))) + sOperator;
    }

    private static void AddContent(PdfPage pPage, bool bAfter, string sContent)
    {
        (bAfter ? pPage.Contents.AppendContent() : pPage.Contents.PrependContent()).CreateStream(Encoding.ASCII.GetBytes(sContent + "\n"));
    }

    internal static void WrapContent(IPage* pPage, string sOperator, params double[] values)
    {
        AddContent(Obj<PdfPage>(pPage), false, "q " + Operator(sOperator, values));
        AddContent(Obj<PdfPage>(pPage), true, "Q");
    }

    internal static void Compact(IPage* pPage, bool bPictures)
    {
        PdfPage pPdfPage = Obj<PdfPage>(pPage);
        byte[] content = pPdfPage.Contents.CreateSingleContent().Stream.Value;
        PdfDictionary pResources = new PdfDictionary(DocumentOf(pPdfPage));
        pPdfPage.Contents.Elements.Clear();
        pPdfPage.Contents.AppendContent().CreateStream(content);
        foreach (KeyValuePair<string, PdfItem> pKind in pPdfPage.Resources)
        {
            PdfDictionary pNames = Deref(pKind.Value) as PdfDictionary, pUsed = new PdfDictionary(DocumentOf(pPdfPage));
            (pNames ?? pUsed).Where(n => Encoding.ASCII.GetString(content).Contains(n.Key)).ToList().ForEach(n => pUsed.Elements[n.Key] = n.Value);
            pResources.Elements[pKind.Key] = pNames == null || (pKind.Key == "/XObject" && !bPictures) ? pKind.Value : pUsed;
        }
        pPdfPage.Elements["/Resources"] = pResources;
        typeof(PdfPage).GetField("_resources", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pPdfPage, null);
    }

    private static SortedDictionary<ulong, PdfDictionary> Labels(PdfDocument pDoc)
    {
        SortedDictionary<ulong, PdfDictionary> labels = new() { [0] = new PdfDictionary { Elements = { ["/S"] = new PdfName("/D") } } };
        PdfItem[] nums = (Deref(Walk(pDoc, "/PageLabels/Nums", false, out _)?.Elements["/Nums"]) as PdfArray)?.Elements.ToArray() ?? new PdfItem[0];
        for (int i = 0; i + 1 < nums.Length; i += 2)
        {
            labels[(ulong)Number(nums[i])] = (PdfDictionary)Deref(nums[i + 1]);
        }
        return labels;
    }

    internal static PDF_PageLabel GetLabelInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
    {
        Page(pPages, iIndex);
        KeyValuePair<ulong, PdfDictionary> pRange = Labels(Obj<PdfDocument>(pPages)).Last(r => r.Key <= iIndex);
        iFromPage = pRange.Key;
        return new PDF_PageLabel { eStyle = (PDF_LABEL_STYLE)System.Array.IndexOf(s_LabelStyles, pRange.Value.Elements.GetName("/S")), sPrefix = pRange.Value.Elements.GetString("/P"), iFirstNumber = (ulong)Math.Max(1, pRange.Value.Elements.GetInteger("/St")) };
    }

    internal static void SetLabelInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageLabel sInfo)
    {
        PdfDocument pDoc = Obj<PdfDocument>(pPages);
        SortedDictionary<ulong, PdfDictionary> labels = Labels(pDoc);
        ulong iNext = iToPage + 1, iStart = labels.Keys.Last(k => k <= iNext);
        PdfDictionary pNext = labels[iStart].Clone(), pLabel = new PdfDictionary { Elements = { ["/P"] = ToPdf(sInfo.sPrefix ?? ""), ["/St"] = ToPdf(Math.Max(1, sInfo.iFirstNumber)) } };
        pNext.Elements["/St"] = ToPdf(Math.Max(1, pNext.Elements.GetInteger("/St")) + (long)(iNext - iStart));
        Page(pPages, iToPage);
        labels.Keys.Where(k => k >= iFromPage && k <= iToPage).ToList().ForEach(k => labels.Remove(k));
        labels[iNext] = pNext;
        if (sInfo.eStyle != 0)
        {
            pLabel.Elements.SetName("/S", s_LabelStyles[(int)sInfo.eStyle]);
        }
        labels[iFromPage] = pLabel;
        pDoc.Internals.Catalog.Elements["/PageLabels"] = new PdfDictionary(pDoc) { Elements = { ["/Nums"] = new PdfArray(pDoc, labels.Where(r => r.Key < (ulong)pDoc.PageCount).SelectMany(r => new[] { ToPdf(r.Key), r.Value }).ToArray()) } };
    }

    internal static string GetLabel(IPages* pPages, ulong iIndex)
    {
        PDF_PageLabel sInfo = GetLabelInfo(pPages, iIndex, out ulong iFromPage);
        ulong n = sInfo.iFirstNumber + iIndex - iFromPage;
        int iStyle = (int)sInfo.eStyle;
        string sNumber = iStyle > 3 ? new string((char)('A' + (n - 1) % 26), (int)((n - 1) / 26 + 1)) : iStyle == 1 ? n.ToString() : iStyle == 0 ? ""
            : new string('I', (int)n).Replace("IIIII", "V").Replace("VV", "X").Replace("XXXXX", "L").Replace("LL", "C").Replace("CCCCC", "D").Replace("DD", "M")
            .Replace("VIIII", "IX").Replace("IIII", "IV").Replace("LXXXX", "XC").Replace("XXXX", "XL").Replace("DCCCC", "CM").Replace("CCCC", "CD");
        return sInfo.sPrefix + (iStyle % 2 == 1 ? sNumber.ToLowerInvariant() : sNumber);
    }

    internal static void SetThumbInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageThumb sInfo)
    {
        for (ulong i = iFromPage; i <= iToPage; i++)
        {
            Set(Page(pPages, i), "ThumbInfo", (iFromPage, sInfo));
        }
    }

    internal static PDF_PageThumb GetThumbInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
    {
        PDF_Size sSize = PageSize(Page(pPages, iIndex));
        (iFromPage, PDF_PageThumb sInfo) = Get<(ulong, PDF_PageThumb)?>(Page(pPages, iIndex), "ThumbInfo") ?? (iIndex, new PDF_PageThumb { iWidth = (ulong)Math.Ceiling(sSize.dWidth / 8), iHeight = (ulong)Math.Ceiling(sSize.dHeight / 8) });
        return sInfo;
    }

    // Renderer stand-in: white, by default an eighth of the page's size; remade on bUpdate.
    internal static Bitmap GetThumb(IPages* pPages, ulong iIndex, bool bUpdate)
    {
        PDF_PageThumb sInfo = GetThumbInfo(pPages, iIndex, out _);
        IPage* pPage = Page(pPages, iIndex);
        if (bUpdate || Get<Bitmap>(pPage, "Thumb") == null)
        {
            Bitmap pThumb = new Bitmap((int)sInfo.iWidth, (int)sInfo.iHeight);
            Graphics.FromImage(pThumb).Clear(Color.White);
            Set(pPage, "Thumb", pThumb);
        }
        return new Bitmap(Get<Bitmap>(pPage, "Thumb"));
    }

    // Renderer stand-in: a white page of the page's size.
    internal static void Draw(IPages* pPages, ulong iPageIndex, Graphics pGraphics, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
    {
        PdfPage pPage = Obj<PdfPage>(Page(pPages, iPageIndex));
        XSize sSize = TurnedSize(pPage, (int)eRotation);
        pGraphics.InterpolationMode = new[] { System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor, System.Drawing.Drawing2D.InterpolationMode.Bilinear, System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic }[(int)Get<PDF_IMAGE_INTERPOLATION>(pPages, "ImageInterpolation")];
        pGraphics.TextRenderingHint = new[] { System.Drawing.Text.TextRenderingHint.SingleBitPerPixel, System.Drawing.Text.TextRenderingHint.AntiAlias, System.Drawing.Text.TextRenderingHint.ClearTypeGridFit }[(int)Get<PDF_TEXT_RENDERING_MODE>(pPages, "TextRenderingMode")];
        pGraphics.FillRectangle(Brushes.White, (float)sPos.dX, (float)sPos.dY, (float)(sSize.Width * dZoom * pGraphics.DpiX / 72), (float)(sSize.Height * dZoom * pGraphics.DpiY / 72));
    }
}
