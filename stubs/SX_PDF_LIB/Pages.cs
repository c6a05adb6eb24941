// Stand-in for the native engine SX_PDF_LIB: pages. Pages are PDFsharp's PdfPage objects of the document's
// page list; copying and merging copy the PDF objects themselves, so a page keeps its content, resources
// and the annotations asked for. Drawing a page and its thumbnails are renderer stand-ins (a white page).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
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

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        // Annotation subtypes in the bit order of PDF_ANNOTATION_TYPE (bit 0 links ... bit 25 redactions).
        private static readonly string[] s_AnnotationKinds = { "/Link", "/Text", "/Stamp", "/Widget", "/Watermark", "/FileAttachment", "/Sound", "/Movie", "/3D", "/FreeText", "/Line", "/Square", "/Circle", "/Polygon", "/PolyLine", "/Highlight", "/Underline", "/Squiggly", "/StrikeOut", "/Caret", "/Ink", "/Popup", "/Screen", "/PrinterMark", "/TrapNet", "/Redact" };

        // The /S names of the page label styles, by PDF_LABEL_STYLE.
        private static readonly string[] s_LabelStyles = { null, "/D", "/R", "/r", "/A", "/a" };

        private static readonly Encoding s_Latin1 = Encoding.GetEncoding("ISO-8859-1");

        internal static IPage* Page(IPages* pPages, ulong iIndex)
        {
            return Ptr<IPage>(At(Obj<PdfDocument>(pPages).Pages, iIndex));
        }

        internal static ulong PageIndex(IPages* pPages, IPage* pPage)
        {
            PdfPages pages = Obj<PdfDocument>(pPages).Pages;
            object pWanted = Obj(pPage);
            return (ulong)Enumerable.Range(0, pages.Count).Where(i => ReferenceEquals(pages[i], pWanted)).DefaultIfEmpty(-1).First();
        }

        internal static PDF_Size PageSize(IPage* pPage)
        {
            PdfRectangle sBox = Obj<PdfPage>(pPage).MediaBox;
            return new PDF_Size { dWidth = sBox.Width, dHeight = sBox.Height };
        }

        internal static void SetPageSize(IPage* pPage, PDF_Size sSize)
        {
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            PdfRectangle sBox = pPdfPage.MediaBox;
            pPdfPage.MediaBox = new PdfRectangle(new XPoint(sBox.X1, sBox.Y1), new XPoint(sBox.X1 + sSize.dWidth, sBox.Y1 + sSize.dHeight));
        }

        internal static ulong NewPage(IPages* pPages, ulong iBeforePage, double dWidth, double dHeight)
        {
            PdfPages pages = Obj<PdfDocument>(pPages).Pages;
            if (iBeforePage > (ulong)pages.Count)
            {
                throw OutOfRange(iBeforePage);
            }
            pages.Insert((int)iBeforePage).MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(dWidth, dHeight));
            return iBeforePage;
        }

        internal static ulong MovePage(IPages* pPages, ulong iMovePage, ulong iBeforePage)
        {
            PdfPages pages = Obj<PdfDocument>(pPages).Pages;
            At(pages, iMovePage);
            if (iBeforePage > (ulong)pages.Count)
            {
                throw OutOfRange(iBeforePage);
            }
            ulong iNew = iBeforePage > iMovePage ? iBeforePage - 1 : iBeforePage;
            pages.MovePage((int)iMovePage, (int)iNew);
            return iNew;
        }

        internal static void RemovePage(IPages* pPages, ulong iIndex)
        {
            PdfPages pages = Obj<PdfDocument>(pPages).Pages;
            At(pages, iIndex);
            pages.RemoveAt((int)iIndex);
        }

        [DllImport("libc")]
        private static extern int msync(IntPtr pAddress, UIntPtr iLength, int iFlags);

        // A metafile (given, or by its handle) drawn as an image onto a new page of its size. libgdiplus takes a
        // metafile handle for a pointer to its metafile object and crashes on any other value, so the handle
        // must lie in mapped memory (msync) and point at an image of the metafile kind (2) first.
        internal static ulong InsertMetafile(IPages* pPages, ulong iBeforePage, Metafile pMetafile, IntPtr hEMF, bool bEnhanced, CNPDFProgressWrapper* pProg)
        {
            Progress(pProg, 0);
            if (pMetafile == null)
            {
                long iPage = hEMF.ToInt64() & ~(long)(Environment.SystemPageSize - 1);
                if (iPage == 0 || msync(new IntPtr(iPage), (UIntPtr)(ulong)(2 * Environment.SystemPageSize), 1) != 0 || Marshal.ReadInt32(hEMF) != 2)
                {
                    throw Fail(PDFExceptionType.PDF_BADHANDLE, "the handle is not a metafile");
                }
            }
            double dWidth, dHeight;
            MemoryStream pPng = new MemoryStream();
            try
            {
                pMetafile = pMetafile ?? (bEnhanced ? new Metafile(hEMF, false) : new Metafile(hEMF, new WmfPlaceableFileHeader()));
                dWidth = pMetafile.PhysicalDimension.Width * 72 / 2540;
                dHeight = pMetafile.PhysicalDimension.Height * 72 / 2540;
                if (!(dWidth > 0 && dHeight > 0 && dWidth < 1e6 && dHeight < 1e6))
                {
                    throw new ArgumentException("the metafile has no size");
                }
                using (Bitmap pBitmap = new Bitmap(Math.Max(1, pMetafile.Width), Math.Max(1, pMetafile.Height)))
                {
                    using (Graphics pGraphics = Graphics.FromImage(pBitmap))
                    {
                        pGraphics.Clear(Color.White);
                        pGraphics.DrawImage(pMetafile, 0, 0, pBitmap.Width, pBitmap.Height);
                    }
                    pBitmap.Save(pPng, ImageFormat.Png);
                }
            }
            catch (Exception e)
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, "the metafile cannot be read: " + e.Message);
            }
            Progress(pProg, 50);
            NewPage(pPages, iBeforePage, dWidth, dHeight);
            using (XGraphics pGfx = XGraphics.FromPdfPage(Obj<PdfDocument>(pPages).Pages[(int)iBeforePage]))
            {
                pGfx.DrawImage(XImage.FromStream(pPng), 0, 0, dWidth, dHeight);
            }
            Progress(pProg, 100);
            return iBeforePage;
        }

        // Starts a series of copies into a document: objects copied from other documents are copied once
        // for the whole series and shared by the pages that use them.
        internal static void PrepareCombine(IDocument* pDoc)
        {
            Bag(Obj(pDoc))["Imported"] = new Dictionary<PdfObject, PdfObject>(new SameObject());
        }

        internal static void Combine(IDocument* pDoc, IDocument* pSource, int eFlags)
        {
            PdfDocument pTarget = Obj<PdfDocument>(pDoc), pFrom = Obj<PdfDocument>(pSource);
            int iCount = pFrom.PageCount;
            for (int i = 0; i < iCount; i++)
            {
                CopyPage((IPages*)pDoc, (ulong)pTarget.PageCount, Ptr<IPage>(pFrom.Pages[i]), (PDF_ANNOTATION_TYPE)eFlags, null);
            }
        }

        // Copies a page of this or another document before iBeforePage, with the annotations of the kinds
        // in eOptions (PDF_ANNOTATION_TYPE bits). A copy in the same document shares the page's objects.
        internal static void CopyPage(IPages* pPages, ulong iBeforePage, IPage* pSourcePage, PDF_ANNOTATION_TYPE eOptions, CNPDFProgressWrapper* pProg)
        {
            PdfDocument pDoc = Obj<PdfDocument>(pPages);
            PdfPage pSource = Obj<PdfPage>(pSourcePage);
            Progress(pProg, 0);
            NewPage(pPages, iBeforePage, 0, 0);
            PdfPage pPage = pDoc.Pages[(int)iBeforePage];
            Dictionary<PdfObject, PdfObject> pMap = ImportMap(pDoc, pSource);
            pMap[pSource] = pPage;
            foreach (string sKey in pSource.Elements.Keys.Where(k => k != "/Parent" && k != "/Annots").ToList())
            {
                pPage.Elements[sKey] = Clone(pSource.Elements[sKey], pDoc, pMap);
            }
            pPage.MediaBox = pPage.MediaBox;    // PDFsharp keeps the page's size beside its /MediaBox
            Progress(pProg, 50);
            CopyAnnotations(pSource, pPage, eOptions, pMap);
            Progress(pProg, 100);
        }

        // The objects already copied into pDoc in this series (PrepareCopy / PrepareCombine), or a new map;
        // the fonts of the source document are completed first, as saving would.
        private static Dictionary<PdfObject, PdfObject> ImportMap(PdfDocument pDoc, PdfObject pSource)
        {
            PdfDocument pFrom = DocumentOf(pSource);
            object pFonts = typeof(PdfDocument).GetField("_fontTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pFrom);
            if (pFonts != null && pFrom != pDoc)
            {
                pFonts.GetType().GetMethod("PrepareForSave").Invoke(pFonts, null);
            }
            object pMap;
            return Bag(pDoc).TryGetValue("Imported", out pMap) ? (Dictionary<PdfObject, PdfObject>)pMap : new Dictionary<PdfObject, PdfObject>(new SameObject());
        }

        // A copy of a PDF value for pDoc: objects of another document are copied once each (pMap), objects
        // of pDoc itself are shared; other pages and page trees are left out.
        private static PdfItem Clone(PdfItem pItem, PdfDocument pDoc, Dictionary<PdfObject, PdfObject> pMap)
        {
            PdfReference pRef = pItem as PdfReference;
            PdfObject pSource = pRef != null ? pRef.Value : pItem as PdfObject;
            PdfObject pCopy;
            if (pSource == null)
            {
                return pItem;
            }
            if (pMap.TryGetValue(pSource, out pCopy))
            {
                return pCopy.Reference;
            }
            if (pRef != null && DocumentOf(pSource) == pDoc)
            {
                return pRef;
            }
            PdfDictionary pDict = pSource as PdfDictionary;
            if (pDict is PdfPage || (pDict != null && pDict.Elements.GetName("/Type") == "/Pages"))
            {
                return PdfNull.Value;
            }
            if (pDict != null)
            {
                pCopy = new PdfDictionary(pDoc);
                if (pRef != null)
                {
                    pDoc.Internals.AddObject(pCopy);
                    pMap[pSource] = pCopy;
                }
                Fill((PdfDictionary)pCopy, pDict, pMap);
            }
            else if (pSource is PdfArray)
            {
                PdfArray pArray = new PdfArray(pDoc);
                if (pRef != null)
                {
                    pDoc.Internals.AddObject(pArray);
                    pMap[pSource] = pArray;
                }
                foreach (PdfItem pElement in ((PdfArray)pSource).Elements)
                {
                    pArray.Elements.Add(Clone(pElement, pDoc, pMap));
                }
                pCopy = pArray;
            }
            else
            {
                return pRef != null ? (PdfItem)PdfNull.Value : pItem;
            }
            return pRef != null ? (PdfItem)pCopy.Reference : pCopy;
        }

        private static void Fill(PdfDictionary pCopy, PdfDictionary pSource, Dictionary<PdfObject, PdfObject> pMap)
        {
            foreach (string sKey in pSource.Elements.Keys.ToList())
            {
                pCopy.Elements[sKey] = Clone(pSource.Elements[sKey], DocumentOf(pCopy), pMap);
            }
            if (pSource.Stream != null)
            {
                pCopy.CreateStream(pSource.Stream.Value);
                pCopy.Elements.SetInteger("/Length", pSource.Stream.Value.Length);
            }
        }

        // Copies the annotations of the kinds in eKinds from one page to another; a copied widget joins its
        // field's /Kids and the form's /Fields. Returns the copies.
        private static List<PdfDictionary> CopyAnnotations(PdfPage pSource, PdfPage pPage, PDF_ANNOTATION_TYPE eKinds, Dictionary<PdfObject, PdfObject> pMap)
        {
            PdfDocument pDoc = DocumentOf(pPage);
            List<PdfDictionary> annots = ((Deref(pSource.Elements["/Annots"]) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>() ?? new PdfDictionary[0])
                .Where(a => ((long)eKinds & AnnotationKind(a)) != 0).ToList();
            List<PdfDictionary> copies = annots.Select(a => NewIndirect(pDoc)).ToList();
            for (int i = 0; i < annots.Count; i++)
            {
                pMap[annots[i]] = copies[i];
            }
            PdfArray pAnnots = Entry(pPage, "/Annots", () => new PdfArray(pDoc));
            for (int i = 0; i < annots.Count; i++)
            {
                Fill(copies[i], annots[i], pMap);
                pAnnots.Elements.Add(copies[i].Reference);
                if (copies[i].Elements.GetName("/Subtype") == "/Widget")
                {
                    PdfDictionary pParent = Deref(copies[i].Elements["/Parent"]) as PdfDictionary, pField = copies[i];
                    PdfArray pKids = pParent == null ? null : Deref(pParent.Elements["/Kids"]) as PdfArray;
                    if (pKids != null && !pKids.Elements.Contains(copies[i].Reference))
                    {
                        pKids.Elements.Add(copies[i].Reference);
                    }
                    while (Deref(pField.Elements["/Parent"]) is PdfDictionary pUp)
                    {
                        pField = pUp;
                    }
                    PdfArray pFields = Entry(Entry(pDoc.Internals.Catalog, "/AcroForm", () => NewIndirect(pDoc)), "/Fields", () => new PdfArray(pDoc));
                    if (!pFields.Elements.Contains(pField.Reference))
                    {
                        pFields.Elements.Add(pField.Reference);
                    }
                }
            }
            return copies;
        }

        // The dictionary's entry, made with pNew when it is missing.
        private static T Entry<T>(PdfDictionary pDict, string sKey, Func<T> pNew) where T : PdfObject
        {
            T pValue = Deref(pDict.Elements[sKey]) as T;
            if (pValue == null)
            {
                pValue = pNew();
                pDict.Elements[sKey] = pValue.Reference ?? (PdfItem)pValue;
            }
            return pValue;
        }

        private static long AnnotationKind(PdfDictionary pAnnot)
        {
            int iBit = System.Array.IndexOf(s_AnnotationKinds, pAnnot.Elements.GetName("/Subtype"));
            return iBit < 0 ? (long)PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN : 1L << iBit;
        }

        // The foreground page's content as a form XObject over (or under) the background page's content, at
        // sPos (PDF user space of the background page: where the lower left corner of the placed page goes),
        // scaled by dZoom and turned clockwise by eRotation; in the optional content of the layer group.
        internal static void MergePage(IPages* pPages, ulong iBackgroundPage, IPage* pForegroundPage, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, CNPDFProgressWrapper* pProg, void* pLayerGroup, bool bToBack)
        {
            PdfDocument pDoc = Obj<PdfDocument>(pPages);
            PdfPage pPage = At(pDoc.Pages, iBackgroundPage), pForeground = Obj<PdfPage>(pForegroundPage);
            Progress(pProg, 0);
            Dictionary<PdfObject, PdfObject> pMap = ImportMap(pDoc, pForeground);
            pMap[pForeground] = pPage;
            PdfDictionary pForm = NewIndirect(pDoc);
            pForm.Elements.SetName("/Type", "/XObject");
            pForm.Elements.SetName("/Subtype", "/Form");
            pForm.Elements["/BBox"] = Array(pForeground.MediaBox.X1, pForeground.MediaBox.Y1, pForeground.MediaBox.X2, pForeground.MediaBox.Y2);
            if (pForeground.Elements["/Resources"] != null)
            {
                pForm.Elements["/Resources"] = Clone(pForeground.Elements["/Resources"], pDoc, pMap);
            }
            if (pLayerGroup != null)
            {
                pForm.Elements["/OC"] = Obj<PdfDictionary>(pLayerGroup).Reference;
            }
            pForm.CreateStream(ContentBytes(pForeground));
            pForm.Elements.SetInteger("/Length", pForm.Stream.Length);
            Progress(pProg, 50);
            PdfDictionary pXObjects = Entry(pPage.Resources, "/XObject", () => new PdfDictionary(pDoc));
            string sName = Enumerable.Range(0, int.MaxValue).Select(i => "/SXFm" + i).First(n => !pXObjects.Elements.ContainsKey(n));
            pXObjects.Elements[sName] = pForm.Reference;
            double dAngle = (int)eRotation * Math.PI / 180, dCos = Math.Round(Math.Cos(dAngle)), dSin = Math.Round(Math.Sin(dAngle));
            double[] m = Multiply(new[] { dZoom, 0, 0, dZoom, 0, 0 }, new[] { dCos, -dSin, dSin, dCos, 0, 0 });
            double[] box = Bounds(m, pForeground.MediaBox);
            m[4] += sPos.dX - box[0];
            m[5] += sPos.dY - box[1];
            if (!bToBack)
            {
                Wrap(pPage, "");
            }
            AddContent(pPage, !bToBack, "q " + Operator("cm", m) + " " + sName + " Do Q");
            foreach (PdfDictionary pAnnot in CopyAnnotations(pForeground, pPage, eCopyAnn, pMap))
            {
                pAnnot.Elements["/Rect"] = Array(Bounds(m, pAnnot.Elements.GetRectangle("/Rect")));
            }
            Progress(pProg, 100);
        }

        private static double[] Multiply(double[] a, double[] b)
        {
            return new[] { a[0] * b[0] + a[1] * b[2], a[0] * b[1] + a[1] * b[3], a[2] * b[0] + a[3] * b[2], a[2] * b[1] + a[3] * b[3], a[4] * b[0] + a[5] * b[2] + b[4], a[4] * b[1] + a[5] * b[3] + b[5] };
        }

        // The box [x1 y1 x2 y2] that holds the rectangle transformed by the matrix m.
        private static double[] Bounds(double[] m, PdfRectangle sRect)
        {
            double[] xs = { sRect.X1, sRect.X2, sRect.X1, sRect.X2 }, ys = { sRect.Y1, sRect.Y1, sRect.Y2, sRect.Y2 };
            IEnumerable<double> tx = xs.Select((x, i) => m[0] * x + m[2] * ys[i] + m[4]), ty = xs.Select((x, i) => m[1] * x + m[3] * ys[i] + m[5]);
            return new[] { tx.Min(), ty.Min(), tx.Max(), ty.Max() };
        }

        private static string Operator(string sOperator, params double[] values)
        {
            return string.Join(" ", values.Select(d => d.ToString("0.#####", CultureInfo.InvariantCulture))) + " " + sOperator;
        }

        // The decoded bytes of a page's content streams, one after another.
        private static byte[] ContentBytes(PdfPage pPage)
        {
            PdfItem pContents = Deref(pPage.Elements["/Contents"]);
            IEnumerable<PdfItem> streams = pContents is PdfArray ? ((PdfArray)pContents).Elements.Select(Deref) : new[] { pContents };
            return streams.OfType<PdfDictionary>().Where(s => s.Stream != null).SelectMany(s => s.Stream.UnfilteredValue.Concat(new[] { (byte)'\n' })).ToArray();
        }

        private static void AddContent(PdfPage pPage, bool bAfter, string sContent)
        {
            PdfContent pContent = new PdfContent(DocumentOf(pPage));
            DocumentOf(pPage).Internals.AddObject(pContent);
            pContent.CreateStream(s_Latin1.GetBytes(sContent + "\n"));
            pContent.Elements.SetInteger("/Length", pContent.Stream.Length);
            pPage.Contents.Elements.Insert(bAfter ? pPage.Contents.Elements.Count : 0, pContent.Reference);
        }

        // Puts the page's content between "q <sBefore>" and "Q" (a transformation or a clip for all of it).
        private static void Wrap(PdfPage pPage, string sBefore)
        {
            AddContent(pPage, false, "q " + sBefore);
            AddContent(pPage, true, "Q");
        }

        internal static void WrapContent(IPage* pPage, string sOperator, params double[] values)
        {
            Wrap(Obj<PdfPage>(pPage), Operator(sOperator, values));
        }

        // One content stream for the page, and no resources that it does not name (unused images and forms
        // only when bPictures is set). The page gets resource dictionaries of its own, as others may share them.
        internal static void Compact(IPage* pPage, bool bPictures)
        {
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            string sContent = s_Latin1.GetString(ContentBytes(pPdfPage));
            pPdfPage.Contents.Elements.Clear();
            AddContent(pPdfPage, true, sContent);
            PdfDictionary pResources = Deref(pPdfPage.Elements["/Resources"]) as PdfDictionary;
            if (pResources == null)
            {
                return;
            }
            PdfDictionary pOwn = new PdfDictionary(DocumentOf(pPdfPage));
            foreach (string sKey in pResources.Elements.Keys.ToList())
            {
                PdfDictionary pNames = Deref(pResources.Elements[sKey]) as PdfDictionary;
                if (pNames == null || (sKey == "/XObject" && !bPictures))
                {
                    pOwn.Elements[sKey] = pResources.Elements[sKey];
                    continue;
                }
                PdfDictionary pUsed = new PdfDictionary(DocumentOf(pPdfPage));
                foreach (string sName in pNames.Elements.Keys.Where(n => Regex.IsMatch(sContent, Regex.Escape(n) + @"(?![^\s/\[\]<>(){}%])")))
                {
                    pUsed.Elements[sName] = pNames.Elements[sName];
                }
                pOwn.Elements[sKey] = pUsed;
            }
            pPdfPage.Elements["/Resources"] = pOwn;
            typeof(PdfPage).GetField("_resources", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pPdfPage, null);
        }

        // The page label ranges: the first page of each range and its label dictionary, from the /Nums of the
        // catalog's /PageLabels number tree (and of its /Kids).
        private static SortedDictionary<int, PdfDictionary> Labels(PdfDocument pDoc)
        {
            SortedDictionary<int, PdfDictionary> labels = new SortedDictionary<int, PdfDictionary>();
            Stack<PdfDictionary> nodes = new Stack<PdfDictionary>();
            nodes.Push(Deref(pDoc.Internals.Catalog.Elements["/PageLabels"]) as PdfDictionary);
            while (nodes.Count > 0)
            {
                PdfDictionary pNode = nodes.Pop();
                PdfArray pNums = pNode == null ? null : Deref(pNode.Elements["/Nums"]) as PdfArray;
                for (int i = 0; pNums != null && i + 1 < pNums.Elements.Count; i += 2)
                {
                    labels[(int)Number(pNums.Elements[i])] = Deref(pNums.Elements[i + 1]) as PdfDictionary ?? new PdfDictionary(pDoc);
                }
                foreach (PdfItem pKid in (pNode == null ? null : Deref(pNode.Elements["/Kids"]) as PdfArray)?.Elements ?? Enumerable.Empty<PdfItem>())
                {
                    nodes.Push(Deref(pKid) as PdfDictionary);
                }
            }
            return labels;
        }

        // The label of the range that holds page iIndex, and the first page of that range; pages before the
        // first range (or of a document without labels) are numbered in decimal from 1.
        private static PDF_PageLabel LabelInfo(SortedDictionary<int, PdfDictionary> labels, ulong iIndex, out ulong iFromPage)
        {
            KeyValuePair<int, PdfDictionary> pRange = labels.LastOrDefault(l => (ulong)l.Key <= iIndex);
            iFromPage = pRange.Value == null ? 0 : (ulong)pRange.Key;
            if (pRange.Value == null)
            {
                return new PDF_PageLabel { eStyle = PDF_LABEL_STYLE.PDF_LABEL_STYLE_DECIMAL, sPrefix = "", iFirstNumber = 1 };
            }
            PdfDictionary pLabel = pRange.Value;
            int iStyle = System.Array.IndexOf(s_LabelStyles, pLabel.Elements.GetName("/S"));
            return new PDF_PageLabel { eStyle = (PDF_LABEL_STYLE)Math.Max(0, iStyle), sPrefix = pLabel.Elements.GetString("/P"), iFirstNumber = (ulong)Math.Max(1, pLabel.Elements.GetInteger("/St")) };
        }

        internal static PDF_PageLabel GetLabelInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
        {
            At(Obj<PdfDocument>(pPages).Pages, iIndex);
            return LabelInfo(Labels(Obj<PdfDocument>(pPages)), iIndex, out iFromPage);
        }

        // Labels pages iFromPage..iToPage; the page after the range keeps the label it had.
        internal static void SetLabelInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageLabel sInfo)
        {
            PdfDocument pDoc = Obj<PdfDocument>(pPages);
            At(pDoc.Pages, iToPage);
            if (iFromPage > iToPage)
            {
                throw OutOfRange(iFromPage);
            }
            SortedDictionary<int, PdfDictionary> labels = Labels(pDoc);
            ulong iNext = iToPage + 1, iStart;
            if (iNext < (ulong)pDoc.PageCount && !labels.ContainsKey((int)iNext))
            {
                PDF_PageLabel sNext = LabelInfo(labels, iNext, out iStart);
                sNext.iFirstNumber += iNext - iStart;
                labels[(int)iNext] = LabelDictionary(pDoc, sNext);
            }
            if (!labels.ContainsKey(0))
            {
                labels[0] = LabelDictionary(pDoc, new PDF_PageLabel { eStyle = PDF_LABEL_STYLE.PDF_LABEL_STYLE_DECIMAL, iFirstNumber = 1 });
            }
            foreach (int iKey in labels.Keys.Where(k => (ulong)k >= iFromPage && (ulong)k <= iToPage).ToList())
            {
                labels.Remove(iKey);
            }
            labels[(int)iFromPage] = LabelDictionary(pDoc, sInfo);
            PdfArray pNums = new PdfArray(pDoc);
            foreach (KeyValuePair<int, PdfDictionary> pRange in labels)
            {
                pNums.Elements.Add(new PdfInteger(pRange.Key));
                pNums.Elements.Add(pRange.Value);
            }
            PdfDictionary pTree = new PdfDictionary(pDoc);
            pTree.Elements["/Nums"] = pNums;
            pDoc.Internals.Catalog.Elements["/PageLabels"] = pTree;
        }

        private static PdfDictionary LabelDictionary(PdfDocument pDoc, PDF_PageLabel sInfo)
        {
            PdfDictionary pLabel = new PdfDictionary(pDoc);
            if (s_LabelStyles[(int)sInfo.eStyle] != null)
            {
                pLabel.Elements.SetName("/S", s_LabelStyles[(int)sInfo.eStyle]);
            }
            if (!string.IsNullOrEmpty(sInfo.sPrefix))
            {
                pLabel.Elements["/P"] = ToPdf(sInfo.sPrefix);
            }
            if (sInfo.iFirstNumber > 1)
            {
                pLabel.Elements.SetInteger("/St", (int)sInfo.iFirstNumber);
            }
            return pLabel;
        }

        // The label text of a page: the prefix, then the number in its range in the range's style.
        internal static string GetLabel(IPages* pPages, ulong iIndex)
        {
            ulong iFromPage;
            PDF_PageLabel sInfo = GetLabelInfo(pPages, iIndex, out iFromPage);
            ulong n = sInfo.iFirstNumber + iIndex - iFromPage;
            string sNumber = "";
            switch (sInfo.eStyle)
            {
                case PDF_LABEL_STYLE.PDF_LABEL_STYLE_DECIMAL:
                    sNumber = n.ToString(CultureInfo.InvariantCulture);
                    break;
                case PDF_LABEL_STYLE.PDF_LABEL_STYLE_UPPERCASE:
                case PDF_LABEL_STYLE.PDF_LABEL_STYLE_LOWERCASE:
                    sNumber = new string((char)('A' + (n - 1) % 26), (int)((n - 1) / 26 + 1));
                    break;
                case PDF_LABEL_STYLE.PDF_LABEL_STYLE_UPPERCASE_ROMAN:
                case PDF_LABEL_STYLE.PDF_LABEL_STYLE_LOWERCASE_ROMAN:
                    string[] digits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
                    int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
                    for (int i = 0; i < values.Length; i++)
                    {
                        for (; n >= (ulong)values[i]; n -= (ulong)values[i])
                        {
                            sNumber += digits[i];
                        }
                    }
                    break;
            }
            bool bLower = sInfo.eStyle == PDF_LABEL_STYLE.PDF_LABEL_STYLE_LOWERCASE || sInfo.eStyle == PDF_LABEL_STYLE.PDF_LABEL_STYLE_LOWERCASE_ROMAN;
            return (sInfo.sPrefix ?? "") + (bLower ? sNumber.ToLowerInvariant() : sNumber);
        }

        // Thumbnail sizes are kept per page with the first page of the range they were set for; a page
        // without one has a thumbnail of an eighth of its size in points.
        internal static void SetThumbInfo(IPages* pPages, ulong iFromPage, ulong iToPage, PDF_PageThumb sInfo)
        {
            PdfPages pages = Obj<PdfDocument>(pPages).Pages;
            At(pages, iToPage);
            if (iFromPage > iToPage)
            {
                throw OutOfRange(iFromPage);
            }
            for (ulong i = iFromPage; i <= iToPage; i++)
            {
                Dictionary<string, object> pBag = Bag(pages[(int)i]);
                pBag["ThumbInfo"] = sInfo;
                pBag["ThumbFrom"] = iFromPage;
                pBag.Remove("Thumb");
            }
        }

        internal static PDF_PageThumb GetThumbInfo(IPages* pPages, ulong iIndex, out ulong iFromPage)
        {
            PdfPage pPage = At(Obj<PdfDocument>(pPages).Pages, iIndex);
            Dictionary<string, object> pBag = Bag(pPage);
            object pInfo;
            if (pBag.TryGetValue("ThumbInfo", out pInfo))
            {
                iFromPage = (ulong)pBag["ThumbFrom"];
                return (PDF_PageThumb)pInfo;
            }
            iFromPage = iIndex;
            return new PDF_PageThumb { iWidth = (ulong)Math.Ceiling(pPage.MediaBox.Width / 8), iHeight = (ulong)Math.Ceiling(pPage.MediaBox.Height / 8) };
        }

        // Renderer stand-in: the thumbnail is a white page of the thumbnail size, made again when bUpdate is set.
        internal static Bitmap GetThumb(IPages* pPages, ulong iIndex, bool bUpdate)
        {
            ulong iFromPage;
            PDF_PageThumb sInfo = GetThumbInfo(pPages, iIndex, out iFromPage);
            Dictionary<string, object> pBag = Bag(Obj<PdfDocument>(pPages).Pages[(int)iIndex]);
            object pThumb;
            if (bUpdate || !pBag.TryGetValue("Thumb", out pThumb))
            {
                Bitmap pBitmap = new Bitmap((int)Math.Max(1, sInfo.iWidth), (int)Math.Max(1, sInfo.iHeight));
                using (Graphics pGraphics = Graphics.FromImage(pBitmap))
                {
                    pGraphics.Clear(Color.White);
                }
                pBag["Thumb"] = pThumb = pBitmap;
            }
            return new Bitmap((Bitmap)pThumb);
        }

        // Renderer stand-in: the page is painted as a white page of its size (points at the device's
        // resolution) times dZoom, at sPos, turned by its /Rotate and eRotation. The Graphics takes the
        // document's ImageInterpolation and TextRenderingMode.
        internal static void Draw(IPages* pPages, ulong iPageIndex, Graphics pGraphics, PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
        {
            PdfPage pPage = At(Obj<PdfDocument>(pPages).Pages, iPageIndex);
            pGraphics.InterpolationMode = new[] { InterpolationMode.NearestNeighbor, InterpolationMode.Bilinear, InterpolationMode.HighQualityBicubic }[(int)Get<PDF_IMAGE_INTERPOLATION>(pPages, "ImageInterpolation")];
            pGraphics.TextRenderingHint = new[] { TextRenderingHint.SingleBitPerPixelGridFit, TextRenderingHint.AntiAlias, TextRenderingHint.ClearTypeGridFit }[(int)Get<PDF_TEXT_RENDERING_MODE>(pPages, "TextRenderingMode")];
            double dWidth = pPage.MediaBox.Width * dZoom * pGraphics.DpiX / 72, dHeight = pPage.MediaBox.Height * dZoom * pGraphics.DpiY / 72;
            if ((pPage.Rotate + (int)eRotation) % 180 != 0)
            {
                double dSwap = dWidth;
                dWidth = dHeight;
                dHeight = dSwap;
            }
            pGraphics.FillRectangle(Brushes.White, (float)sPos.dX, (float)sPos.dY, (float)dWidth, (float)dHeight);
        }
    }
}
