// Stand-in for the native engine SX_PDF_LIB: pages. Pages are PDFsharp's PdfPage objects of the document's
// page list; copying and merging copy the PDF objects themselves, so a page keeps its content, resources
// and the annotations asked for. Drawing a page and its thumbnails are renderer stand-ins (a white page).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.Native;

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

    // Through the MediaBox setter: PDFsharp keeps the page's size in fields of its own beside /MediaBox.
    internal static void SetPageSize(IPage* pPage, double dWidth, double dHeight)
    {
        PdfPage pPdfPage = Obj<PdfPage>(pPage);
        pPdfPage.MediaBox = new PdfRectangle(new XPoint(pPdfPage.MediaBox.X1, pPdfPage.MediaBox.Y1), new XSize(dWidth, dHeight));
    }

    internal static ulong NewPage(IPages* pPages, ulong iBeforePage, double dWidth, double dHeight)
    {
        PdfPages pages = Obj<PdfDocument>(pPages).Pages;
        if (iBeforePage > (ulong)pages.Count)
        {
            throw OutOfRange(iBeforePage);
        }
        SetPageSize(Ptr<IPage>(pages.Insert((int)iBeforePage)), dWidth, dHeight);
        return iBeforePage;
    }

    internal static ulong MovePage(IPages* pPages, ulong iMovePage, ulong iBeforePage)
    {
        PdfPages pages = Obj<PdfDocument>(pPages).Pages;
        ulong iNew = iBeforePage > iMovePage ? iBeforePage - 1 : iBeforePage;
        At(pages, Math.Max(iMovePage, iNew));
        pages.MovePage((int)iMovePage, (int)iNew);
        return iNew;
    }

    internal static void RemovePage(IPages* pPages, ulong iIndex)
    {
        Obj<PdfDocument>(pPages).Pages.Remove(At(Obj<PdfDocument>(pPages).Pages, iIndex));
    }

    [DllImport("libc")]
    private static extern int msync(IntPtr pAddress, UIntPtr iLength, int iFlags);

    // libgdiplus crashes on a metafile handle that is not its metafile object: the handle must lie in mapped
    // memory (msync) and hold an image of kind 2.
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
            pMetafile = pMetafile ?? (bEnhanced ? new Metafile(hEMF, false) : new Metafile(hEMF, new WmfPlaceableFileHeader()));
            new Bitmap(pMetafile).Save(pPng, ImageFormat.Png);
        }
        catch (Exception e)
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, e.Message);
        }
        NewPage(pPages, iBeforePage, pMetafile.PhysicalDimension.Width * 72 / 2540, pMetafile.PhysicalDimension.Height * 72 / 2540);
        using (XGraphics pGfx = XGraphics.FromPdfPage(Obj<PdfDocument>(pPages).Pages[(int)iBeforePage]))
        {
            pGfx.DrawImage(XImage.FromStream(pPng), new XRect(pGfx.PageSize));
        }
        Progress(pProg, 100);
        return iBeforePage;
    }

    // Objects of other documents are copied once for the whole series of copies.
    internal static void PrepareCombine(IDocument* pDoc)
    {
        Set(pDoc, "Imported", new Dictionary<PdfObject, PdfObject>(new SameObject()));
    }

    internal static void Combine(IDocument* pDoc, IDocument* pSource, int eFlags)
    {
        PdfDocument pTarget = Obj<PdfDocument>(pDoc);
        Obj<PdfDocument>(pSource).Pages.ToList<PdfPage>().ForEach(p => CopyPage(Ptr<IPages>(pTarget), (ulong)pTarget.PageCount, Ptr<IPage>(p), (PDF_ANNOTATION_TYPE)eFlags, null));
    }

    internal static ulong CopyPage(IPages* pPages, ulong iBeforePage, IPage* pSourcePage, PDF_ANNOTATION_TYPE eOptions, CNPDFProgressWrapper* pProg)
    {
        PdfPage pSource = Obj<PdfPage>(pSourcePage), pPage = Obj<PdfDocument>(pPages).Pages[(int)NewPage(pPages, iBeforePage, 0, 0)];
        Dictionary<PdfObject, PdfObject> pMap = ImportMap(pSource, pPage);
        Fill(pPage, pSource, pMap);
        pPage.MediaBox = pPage.MediaBox;
        CopyAnnotations(pSource, pPage, eOptions, pMap);
        Progress(pProg, 100);
        return iBeforePage;
    }

    // The source document's fonts are completed first, as saving would, or its text drawn since has no glyphs.
    private static Dictionary<PdfObject, PdfObject> ImportMap(PdfPage pSource, PdfPage pPage)
    {
        object pFonts = typeof(PdfDocument).GetField("_fontTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DocumentOf(pSource));
        pFonts?.GetType().GetMethod("PrepareForSave").Invoke(pFonts, null);
        Dictionary<PdfObject, PdfObject> pMap = Get<Dictionary<PdfObject, PdfObject>>(Ptr<IDocument>(DocumentOf(pPage)), "Imported") ?? new Dictionary<PdfObject, PdfObject>(new SameObject());
        pMap[pSource] = pPage;
        return pMap;
    }

    // Objects of pDoc are shared, those of another document copied once each; pages are left out.
    private static PdfItem Clone(PdfItem pItem, PdfDocument pDoc, Dictionary<PdfObject, PdfObject> pMap)
    {
        PdfObject pSource = Deref(pItem) as PdfObject, pCopy = null;
        if (pSource == null || pMap.TryGetValue(pSource, out pCopy) || (pItem is PdfReference && DocumentOf(pSource) == pDoc))
        {
            return pCopy?.Reference ?? pItem;
        }
        if (pSource is not (PdfDictionary or PdfArray) || (pSource as PdfDictionary)?.Elements.GetName("/Type") is "/Page" or "/Pages")
        {
            return PdfNull.Value;
        }
        pCopy = pSource is PdfArray ? new PdfArray(pDoc) : new PdfDictionary(pDoc);
        if (pItem is PdfReference)
        {
            pDoc.Internals.AddObject(pCopy);
            pMap[pSource] = pCopy;
        }
        Fill(pCopy, pSource, pMap);
        return pCopy.Reference ?? (PdfItem)pCopy;
    }

    // A page keeps its own /Parent and /Annots.
    private static void Fill(PdfObject pCopy, PdfObject pSource, Dictionary<PdfObject, PdfObject> pMap)
    {
        PdfDictionary pDict = pSource as PdfDictionary;
        (pSource as PdfArray)?.Elements.ToList().ForEach(p => ((PdfArray)pCopy).Elements.Add(Clone(p, DocumentOf(pCopy), pMap)));
        pDict?.Elements.Keys.Where(k => !(pCopy is PdfPage && k is "/Parent" or "/Annots")).ToList().ForEach(k => ((PdfDictionary)pCopy).Elements[k] = Clone(pDict.Elements[k], DocumentOf(pCopy), pMap));
        if (pDict?.Stream != null)
        {
            ((PdfDictionary)pCopy).CreateStream(pDict.Stream.Value);
        }
    }

    private static List<PdfDictionary> CopyAnnotations(PdfPage pSource, PdfPage pPage, PDF_ANNOTATION_TYPE eKinds, Dictionary<PdfObject, PdfObject> pMap)
    {
        List<PdfDictionary> annots = ((Deref(pSource.Elements["/Annots"]) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>() ?? new PdfDictionary[0]).Where(a => (AnnotType(Ptr<IAnnotation>(a)) & eKinds) != 0).ToList();
        List<PdfDictionary> copies = annots.Select(a => (PdfDictionary)(pMap[a] = NewIndirect(DocumentOf(pPage)))).ToList();
        annots.ForEach(a => Fill(pMap[a], a, pMap));
        copies.ForEach(c => Entry<PdfArray>(pPage, "/Annots").Elements.Add(c.Reference));
        return copies;
    }

    private static T Entry<T>(PdfDictionary pDict, string sKey) where T : PdfObject, new()
    {
        if (Deref(pDict.Elements[sKey]) is not T)
        {
            pDict.Elements[sKey] = new T();
        }
        return (T)Deref(pDict.Elements[sKey]);
    }

    // The foreground page as a form over (or under) the content, the lower left corner of its turned box at sPos.
    internal static ulong MergePage(IPages* pPages, ulong iBackgroundPage, IPage* pForegroundPage, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, CNPDFProgressWrapper* pProg, void* pLayerGroup, bool bToBack)
    {
        PdfPage pPage = At(Obj<PdfDocument>(pPages).Pages, iBackgroundPage), pForeground = Obj<PdfPage>(pForegroundPage);
        Dictionary<PdfObject, PdfObject> pMap = ImportMap(pForeground, pPage);
        PdfDictionary pForm = new PdfDictionary(DocumentOf(pPage)) { Elements = { ["/Subtype"] = new PdfName("/Form"), ["/BBox"] = pForeground.MediaBox, ["/Resources"] = Clone(pForeground.Resources, DocumentOf(pPage), pMap) } };
        DocumentOf(pPage).Internals.AddObject(pForm);
        string sName = "/SXFm" + pForm.Internals.ObjectNumber;
        if (pLayerGroup != null)
        {
            pForm.Elements["/OC"] = Obj<PdfDictionary>(pLayerGroup).Reference;
        }
        pForm.CreateStream(pForeground.Contents.CreateSingleContent().Stream.Value);
        Entry<PdfDictionary>(pPage.Resources, "/XObject").Elements[sName] = pForm.Reference;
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

    // The page gets resource dictionaries of its own: others may share them.
    internal static void Compact(IPage* pPage, bool bPictures)
    {
        PdfPage pPdfPage = Obj<PdfPage>(pPage);
        byte[] content = pPdfPage.Contents.CreateSingleContent().Stream.Value;
        string sContent = Encoding.GetEncoding(28591).GetString(content);
        PdfDictionary pResources = new PdfDictionary(DocumentOf(pPdfPage));
        pPdfPage.Contents.Elements.Clear();
        pPdfPage.Contents.AppendContent().CreateStream(content);
        foreach (KeyValuePair<string, PdfItem> pKind in pPdfPage.Resources)
        {
            PdfDictionary pNames = Deref(pKind.Value) as PdfDictionary, pUsed = new PdfDictionary(DocumentOf(pPdfPage));
            (pNames ?? pUsed).Where(n => Regex.IsMatch(sContent, Regex.Escape(n.Key) + @"(?![^\s/\[\]<>(){}%])")).ToList().ForEach(n => pUsed.Elements[n.Key] = n.Value);
            pResources.Elements[pKind.Key] = pNames == null || (pKind.Key == "/XObject" && !bPictures) ? pKind.Value : pUsed;
        }
        pPdfPage.Elements["/Resources"] = pResources;
        typeof(PdfPage).GetField("_resources", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pPdfPage, null);
    }

    // The label ranges by first page; decimal from 1 before the first.
    private static SortedDictionary<ulong, PDF_PageLabel> Labels(PdfDocument pDoc)
    {
        SortedDictionary<ulong, PDF_PageLabel> labels = new SortedDictionary<ulong, PDF_PageLabel> { [0] = new PDF_PageLabel { eStyle = PDF_LABEL_STYLE.PDF_LABEL_STYLE_DECIMAL, iFirstNumber = 1 } };
        PdfItem[] nums = (Deref(pDoc.Internals.Catalog.Elements.GetDictionary("/PageLabels")?.Elements["/Nums"]) as PdfArray)?.Elements.ToArray() ?? new PdfItem[0];
        for (int i = 0; i + 1 < nums.Length; i += 2)
        {
            PdfDictionary pLabel = (PdfDictionary)Deref(nums[i + 1]);
            labels[(ulong)Number(nums[i])] = new PDF_PageLabel { eStyle = (PDF_LABEL_STYLE)System.Array.IndexOf(s_LabelStyles, pLabel.Elements.GetName("/S")), sPrefix = pLabel.Elements.GetString("/P"), iFirstNumber = (ulong)Math.Max(1, pLabel.Elements.GetInteger("/St")) };
        }
        return labels;
    }

    internal static PDF_PageLabel GetLabelInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
    {
        SortedDictionary<ulong, PDF_PageLabel> labels = Labels(Obj<PdfDocument>(pPages));
        At(Obj<PdfDocument>(pPages).Pages, iIndex);
        iFromPage = labels.Keys.Last(k => k <= iIndex);
        return labels[iFromPage];
    }

    // The page after the range keeps the label it had.
    internal static void SetLabelInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageLabel sInfo)
    {
        PdfDocument pDoc = Obj<PdfDocument>(pPages);
        SortedDictionary<ulong, PDF_PageLabel> labels = Labels(pDoc);
        PdfArray pNums = new PdfArray(pDoc);
        ulong iNext = iToPage + 1, iStart;
        At(pDoc.Pages, iToPage);
        if (iNext < (ulong)pDoc.PageCount)
        {
            PDF_PageLabel sNext = GetLabelInfo(pPages, iNext, out iStart);
            sNext.iFirstNumber += iNext - iStart;
            labels[iNext] = sNext;
        }
        labels.Keys.Where(k => k >= iFromPage && k <= iToPage).ToList().ForEach(k => labels.Remove(k));
        labels[iFromPage] = sInfo;
        foreach (KeyValuePair<ulong, PDF_PageLabel> pRange in labels)
        {
            PdfDictionary pLabel = new PdfDictionary(pDoc) { Elements = { ["/P"] = ToPdf(pRange.Value.sPrefix ?? ""), ["/St"] = ToPdf(Math.Max(1, pRange.Value.iFirstNumber)) } };
            if (pRange.Value.eStyle != 0)
            {
                pLabel.Elements.SetName("/S", s_LabelStyles[(int)pRange.Value.eStyle]);
            }
            pNums.Elements.Add(ToPdf(pRange.Key));
            pNums.Elements.Add(pLabel);
        }
        pDoc.Internals.Catalog.Elements["/PageLabels"] = new PdfDictionary(pDoc) { Elements = { ["/Nums"] = pNums } };
    }

    internal static string GetLabel(IPages* pPages, ulong iIndex)
    {
        PDF_PageLabel sInfo = GetLabelInfo(pPages, iIndex, out ulong iFromPage);
        ulong n = sInfo.iFirstNumber + iIndex - iFromPage;
        string sNumber = (int)sInfo.eStyle > 3 ? new string((char)('A' + (n - 1) % 26), (int)((n - 1) / 26 + 1)) : (int)sInfo.eStyle == 1 ? n.ToString() : "";
        string[] roman = "M CM D CD C XC L XL X IX V IV I".Split(' ');
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        for (int i = 0; i < 13 && (int)sInfo.eStyle / 2 == 1; i++)
        {
            sNumber += string.Concat(Enumerable.Repeat(roman[i], (int)(n / (ulong)values[i])));
            n %= (ulong)values[i];
        }
        return sInfo.sPrefix + ((int)sInfo.eStyle % 2 == 1 ? sNumber.ToLowerInvariant() : sNumber);
    }

    internal static void SetThumbInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageThumb sInfo)
    {
        for (ulong i = iFromPage; i <= iToPage; i++)
        {
            Set(Page(pPages, i), "ThumbInfo", sInfo);
            Set(Page(pPages, i), "ThumbFrom", iFromPage);
        }
    }

    internal static PDF_PageThumb GetThumbInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
    {
        PdfRectangle sBox = Obj<PdfPage>(Page(pPages, iIndex)).MediaBox;
        iFromPage = Get<ulong?>(Page(pPages, iIndex), "ThumbFrom") ?? iIndex;
        return Get<PDF_PageThumb?>(Page(pPages, iIndex), "ThumbInfo") ?? new PDF_PageThumb { iWidth = (ulong)Math.Ceiling(sBox.Width / 8), iHeight = (ulong)Math.Ceiling(sBox.Height / 8) };
    }

    // Renderer stand-in: a white bitmap of the thumbnail size (by default an eighth of the page's), remade on bUpdate.
    internal static Bitmap GetThumb(IPages* pPages, ulong iIndex, bool bUpdate)
    {
        PDF_PageThumb sInfo = GetThumbInfo(pPages, iIndex, out ulong iFromPage);
        IPage* pPage = Page(pPages, iIndex);
        if (bUpdate || Get<Bitmap>(pPage, "Thumb") == null)
        {
            Set(pPage, "Thumb", new Bitmap((int)sInfo.iWidth, (int)sInfo.iHeight));
            using (Graphics pGraphics = Graphics.FromImage(Get<Bitmap>(pPage, "Thumb")))
            {
                pGraphics.Clear(Color.White);
            }
        }
        return new Bitmap(Get<Bitmap>(pPage, "Thumb"));
    }

    // Renderer stand-in: a white page of the page's size, zoomed, turned, at sPos.
    internal static void Draw(IPages* pPages, ulong iPageIndex, Graphics pGraphics, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
    {
        PdfPage pPage = At(Obj<PdfDocument>(pPages).Pages, iPageIndex);
        bool bTurned = (pPage.Rotate + (int)eRotation) % 180 != 0;
        XSize sSize = pPage.MediaBox.Size;
        pGraphics.FillRectangle(Brushes.White, (float)sPos.dX, (float)sPos.dY, (float)((bTurned ? sSize.Height : sSize.Width) * dZoom * pGraphics.DpiX / 72), (float)((bTurned ? sSize.Width : sSize.Height) * dZoom * pGraphics.DpiY / 72));
    }
}
