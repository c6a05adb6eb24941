// Stand-in for the native engine SX_PDF_LIB: layer groups, layers, images, fonts, pictures,
// embedded files and the PDF printer (Printer.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.Filters;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        // ---- Shared: arrays of the catalog, page resources and page content streams.

        // The array at an entry path of the catalog ("/OCProperties/OCGs"), made when missing.
        private static PdfArray CatalogArray(PdfDocument pDoc, string sPath)
        {
            string sLast;
            PdfDictionary pDict = Walk(pDoc, sPath, true, out sLast);
            PdfArray pArray = Deref(pDict.Elements[sLast]) as PdfArray;
            if (pArray == null)
            {
                pArray = new PdfArray(pDoc);
                pDict.Elements[sLast] = pArray;
            }
            return pArray;
        }

        private static int RefIndex(PdfArray pArray, PdfDictionary pDict)
        {
            for (int i = 0; i < pArray.Elements.Count; i++)
            {
                if (ReferenceEquals(Deref(pArray.Elements[i]), pDict))
                {
                    return i;
                }
            }
            return -1;
        }

        private static void PutInArray(PdfArray pArray, PdfDictionary pDict, bool bIn)
        {
            for (int i; (i = RefIndex(pArray, pDict)) >= 0;)
            {
                pArray.Elements.RemoveAt(i);
            }
            if (bIn)
            {
                pArray.Elements.Add(pDict.Reference);
            }
        }

        // The dictionaries of a sub-dictionary of resources (/Font, /XObject...).
        private static IEnumerable<KeyValuePair<string, PdfDictionary>> ResourceEntries(PdfDictionary pResources, string sKind)
        {
            PdfDictionary pKind = pResources == null ? null : Deref(pResources.Elements[sKind]) as PdfDictionary;
            return pKind == null ? Enumerable.Empty<KeyValuePair<string, PdfDictionary>>()
                : pKind.Elements.Select(e => new KeyValuePair<string, PdfDictionary>(e.Key, Deref(e.Value) as PdfDictionary)).Where(e => e.Value != null).ToList();
        }

        // The name of an indirect object in the page's resources of that kind, added under a new name if not there.
        private static string AddPageResource(PdfPage pPage, string sKind, PdfDictionary pObject, string sPrefix)
        {
            PdfDictionary pResources = Deref(pPage.Elements["/Resources"]) as PdfDictionary;
            if (pResources == null)
            {
                pPage.Elements["/Resources"] = pResources = new PdfDictionary(DocumentOf(pPage));
            }
            string sName = ResourceEntries(pResources, sKind).Where(e => ReferenceEquals(e.Value, pObject)).Select(e => e.Key).FirstOrDefault();
            if (sName != null)
            {
                return sName;
            }
            PdfDictionary pKind = Deref(pResources.Elements[sKind]) as PdfDictionary;
            if (pKind == null)
            {
                pResources.Elements[sKind] = pKind = new PdfDictionary(DocumentOf(pPage));
            }
            int i = 1;
            while (pKind.Elements.ContainsKey("/" + sPrefix + i))
            {
                i++;
            }
            pKind.Elements["/" + sPrefix + i] = pObject.Reference;
            return "/" + sPrefix + i;
        }

        private static List<PdfDictionary> ContentStreams(PdfPage pPage)
        {
            PdfItem pContents = Deref(pPage.Elements["/Contents"]);
            PdfArray pArray = pContents as PdfArray;
            return pArray != null ? pArray.Elements.Select(Deref).OfType<PdfDictionary>().ToList() : new[] { pContents as PdfDictionary }.Where(s => s != null).ToList();
        }

        // A new content stream drawn after the page's others.
        private static PdfDictionary AppendContent(PdfPage pPage, string sContent)
        {
            PdfDocument pDoc = DocumentOf(pPage);
            PdfDictionary pStream = NewIndirect(pDoc);
            SetContent(pStream, sContent);
            PdfItem pContents = pPage.Elements["/Contents"];
            PdfArray pArray = Deref(pContents) as PdfArray;
            if (pArray == null)
            {
                pArray = new PdfArray(pDoc);
                if (pContents != null)
                {
                    pArray.Elements.Add(pContents);
                }
                pPage.Elements["/Contents"] = pArray;
            }
            pArray.Elements.Add(pStream.Reference);
            return pStream;
        }

        private static void SetContent(PdfDictionary pStream, string sContent)
        {
            SetStream(pStream, Encoding.ASCII.GetBytes(sContent), null);
        }

        private static void SetStream(PdfDictionary pStream, byte[] data, string sFilter)
        {
            pStream.Elements.Remove("/Filter");
            pStream.Elements.Remove("/DecodeParms");
            if (sFilter != null)
            {
                pStream.Elements.SetName("/Filter", sFilter);
            }
            if (pStream.Stream == null)
            {
                pStream.CreateStream(data);
            }
            else
            {
                pStream.Stream.Value = data;
            }
            pStream.Elements.SetInteger("/Length", data.Length);
        }

        private static string Text(PdfDictionary pStream)
        {
            return pStream.Stream == null ? "" : Encoding.ASCII.GetString(pStream.Stream.UnfilteredValue);
        }

        private static string ContentNumber(double dValue)
        {
            return dValue.ToString("0.####", CultureInfo.InvariantCulture);
        }

        // ---- Layer groups: the optional content groups of the catalog's /OCProperties. The engine object of
        // ILayerGroups is the document, of ILayerGroup the OCG dictionary.

        internal static ILayerGroups* LayerGroups(IDocument* pDoc)
        {
            return (ILayerGroups*)pDoc;
        }

        internal static ulong LayerGroupAdd(ILayerGroups* p, string sName, bool bVisible)
        {
            PdfDocument pDoc = Obj<PdfDocument>(p);
            PdfDictionary pGroup = NewIndirect(pDoc);
            pGroup.Elements.SetName("/Type", "/OCG");
            pGroup.Elements["/Name"] = ToPdf(sName);
            PdfArray pGroups = CatalogArray(pDoc, "/OCProperties/OCGs");
            pGroups.Elements.Add(pGroup.Reference);
            CatalogArray(pDoc, "/OCProperties/D/Order").Elements.Add(pGroup.Reference);
            CatalogArray(pDoc, bVisible ? "/OCProperties/D/ON" : "/OCProperties/D/OFF").Elements.Add(pGroup.Reference);
            return (ulong)pGroups.Elements.Count - 1;
        }

        internal static ILayerGroup* LayerGroupItem(ILayerGroups* p, ulong iIndex)
        {
            return Ptr<ILayerGroup>(Deref(At(CatalogArray(Obj<PdfDocument>(p), "/OCProperties/OCGs").Elements, iIndex)));
        }

        internal static ulong LayerGroupIndex(ILayerGroups* p, ILayerGroup* pGroup)
        {
            return (ulong)RefIndex(CatalogArray(Obj<PdfDocument>(p), "/OCProperties/OCGs"), Obj<PdfDictionary>(pGroup));
        }

        // Whether the group is in a list of the default configuration (/ON, /OFF, /Locked).
        internal static bool OCGInList(ILayerGroup* p, string sList)
        {
            PdfDictionary pGroup = Obj<PdfDictionary>(p);
            return RefIndex(CatalogArray(DocumentOf(pGroup), "/OCProperties/D" + sList), pGroup) >= 0;
        }

        internal static void OCGSetInList(ILayerGroup* p, string sList, bool bIn)
        {
            PdfDictionary pGroup = Obj<PdfDictionary>(p);
            PutInArray(CatalogArray(DocumentOf(pGroup), "/OCProperties/D" + sList), pGroup, bIn);
            if (sList == "/OFF")
            {
                PutInArray(CatalogArray(DocumentOf(pGroup), "/OCProperties/D/ON"), pGroup, !bIn);
            }
        }

        // Drops the group and what refers to it; with bRemoveContent also the content marked with it
        // (marked-content sections of page content, XObjects and annotations that carry /OC of it).
        internal static void LayerGroupRemove(ILayerGroups* p, ulong iIndex, bool bRemoveContent)
        {
            PdfDocument pDoc = Obj<PdfDocument>(p);
            PdfDictionary pGroup = (PdfDictionary)Deref(At(CatalogArray(pDoc, "/OCProperties/OCGs").Elements, iIndex));
            foreach (string sPath in new[] { "/OCGs", "/D/ON", "/D/OFF", "/D/Locked", "/D/Order" })
            {
                PutInArray(CatalogArray(pDoc, "/OCProperties" + sPath), pGroup, false);
            }
            foreach (PdfPage pPage in pDoc.Pages)
            {
                PdfDictionary pResources = Deref(pPage.Elements["/Resources"]) as PdfDictionary;
                HashSet<string> marks = new HashSet<string>(ResourceEntries(pResources, "/Properties").Where(e => ReferenceEquals(e.Value, pGroup)).Select(e => e.Key));
                HashSet<string> forms = new HashSet<string>(ResourceEntries(pResources, "/XObject").Where(e => bRemoveContent && ReferenceEquals(Deref(e.Value.Elements["/OC"]), pGroup)).Select(e => e.Key));
                foreach (PdfDictionary pStream in ContentStreams(pPage).Where(s => marks.Concat(forms).Any(Text(s).Contains)))
                {
                    FilterContent(pStream, marks, forms, bRemoveContent);
                }
                foreach (string sMark in marks)
                {
                    ((PdfDictionary)Deref(pResources.Elements["/Properties"])).Elements.Remove(sMark);
                }
                PdfArray pAnnots = Deref(pPage.Elements["/Annots"]) as PdfArray;
                for (int i = pAnnots == null ? -1 : pAnnots.Elements.Count - 1; bRemoveContent && i >= 0; i--)
                {
                    if (Deref(pAnnots.Elements[i]) is PdfDictionary pAnnot && ReferenceEquals(Deref(pAnnot.Elements["/OC"]), pGroup))
                    {
                        pAnnots.Elements.RemoveAt(i);
                    }
                }
            }
            foreach (PdfDictionary pDict in pDoc.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => ReferenceEquals(Deref(d.Elements["/OC"]), pGroup)))
            {
                pDict.Elements.Remove("/OC");
            }
        }

        // Drops the marked-content operators of the group (marks: its /Properties names) from a content
        // stream; with bRemove also what they enclose and the Do of the XObjects named in forms.
        private static void FilterContent(PdfDictionary pStream, HashSet<string> marks, HashSet<string> forms, bool bRemove)
        {
            CSequence pOut = new CSequence();
            Stack<bool> sections = new Stack<bool>();
            int iSkip = 0;
            foreach (COperator pOp in ContentReader.ReadContent(pStream.Stream.UnfilteredValue).OfType<COperator>())
            {
                bool bKeep = iSkip == 0;
                if (pOp.Name == "BDC" || pOp.Name == "BMC")
                {
                    bool bMark = pOp.Name == "BDC" && pOp.Operands.Count == 2 && (pOp.Operands[0] as CName)?.Name == "/OC" && marks.Contains((pOp.Operands[1] as CName)?.Name ?? "");
                    sections.Push(bMark);
                    bKeep &= !bMark;
                    iSkip += bMark && bRemove ? 1 : 0;
                }
                else if (pOp.Name == "EMC" && sections.Count > 0 && sections.Pop())
                {
                    bKeep = false;
                    iSkip -= bRemove ? 1 : 0;
                }
                else if (pOp.Name == "Do" && forms.Contains((pOp.Operands[0] as CName)?.Name ?? ""))
                {
                    bKeep = false;
                }
                if (bKeep)
                {
                    pOut.Add(pOp);
                }
            }
            SetStream(pStream, pOut.ToContent(), null);
        }

        // ---- Layers: the engine object of ILayers is the page; a layer is a form XObject drawn on the page by
        // a content stream of its own (in /OC marked content when it has a group). Its /AP dictionary is also
        // its form's XObject resources, so it draws the /AP /N form that the canvas paints, sized by its /Rect.

        internal static ILayer* LayerAdd(ILayers* p)
        {
            PdfPage pPage = Obj<PdfPage>(p);
            PdfDocument pDoc = DocumentOf(pPage);
            PdfDictionary pAppearance = NewIndirect(pDoc);
            PdfDictionary pNormal = NewIndirect(pDoc);
            pNormal.Elements.SetName("/Type", "/XObject");
            pNormal.Elements.SetName("/Subtype", "/Form");
            SetContent(pNormal, "");
            pAppearance.Elements["/N"] = pNormal.Reference;
            PdfDictionary pLayer = NewIndirect(pDoc);
            pLayer.Elements.SetName("/Type", "/XObject");
            pLayer.Elements.SetName("/Subtype", "/Form");
            pLayer.Elements["/AP"] = pAppearance.Reference;
            PdfDictionary pResources = new PdfDictionary(pDoc);
            pResources.Elements["/XObject"] = pAppearance.Reference;
            pLayer.Elements["/Resources"] = pResources;
            SetContent(pLayer, "/N Do");
            Bag(pLayer)["Page"] = pPage;
            Bag(pLayer)["Content"] = AppendContent(pPage, "");
            ILayer* pPtr = Ptr<ILayer>(pLayer);
            SetLayerRect(pPtr, new PDF_Rect { dLeft = pPage.MediaBox.X1, dBottom = pPage.MediaBox.Y1, dRight = pPage.MediaBox.X2, dTop = pPage.MediaBox.Y2 });
            SetLayerGroupOf(pPtr, null);
            return pPtr;
        }

        internal static void SetLayerRect(ILayer* p, PDF_Rect sRect)
        {
            PdfDictionary pLayer = Obj<PdfDictionary>(p);
            string sLast;
            Set(p, "/Rect", sRect);
            pLayer.Elements["/BBox"] = Array(0, 0, sRect.dRight - sRect.dLeft, sRect.dTop - sRect.dBottom);
            Walk(pLayer, "/AP/N/BBox", true, out sLast).Elements[sLast] = Array(0, 0, sRect.dRight - sRect.dLeft, sRect.dTop - sRect.dBottom);
            pLayer.Elements["/Matrix"] = Array(1, 0, 0, 1, sRect.dLeft, sRect.dBottom);
        }

        internal static ILayerGroup* LayerGroupOf(ILayer* p)
        {
            return Ptr<ILayerGroup>(Deref(Obj<PdfDictionary>(p).Elements["/OC"]));
        }

        internal static void SetLayerGroupOf(ILayer* p, ILayerGroup* pGroup)
        {
            PdfDictionary pLayer = Obj<PdfDictionary>(p);
            PdfPage pPage = (PdfPage)Bag(pLayer)["Page"];
            string sDraw = "q " + AddPageResource(pPage, "/XObject", pLayer, "SxFx") + " Do Q";
            pLayer.Elements.Remove("/OC");
            if (pGroup != null)
            {
                PdfDictionary pOCG = Obj<PdfDictionary>(pGroup);
                pLayer.Elements["/OC"] = pOCG.Reference;
                sDraw = "/OC " + AddPageResource(pPage, "/Properties", pOCG, "SxOc") + " BDC " + sDraw + " EMC";
            }
            SetContent((PdfDictionary)Bag(pLayer)["Content"], sDraw);
        }

        // ---- Images and fonts of the document: what a scan of its pages' resources (and of the form XObjects
        // drawn there) found, kept until Refresh. The engine object of IImages and IFonts is the document;
        // of IImageItem the image XObject, of IFontItem the font dictionary.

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
            PdfDocument pPdf = Obj<PdfDocument>(pDoc);
            Dictionary<string, object> pBag = Bag(pPdf.Internals.Catalog);
            object pList;
            if (!bRescan && pBag.TryGetValue(sKind, out pList))
            {
                return (List<PdfDictionary>)pList;
            }
            List<PdfDictionary> items = new List<PdfDictionary>();
            HashSet<object> seen = new HashSet<object>(new SameObject());
            foreach (PdfPage pPage in pPdf.Pages)
            {
                ScanResources(Deref(pPage.Elements["/Resources"]) as PdfDictionary, sKind, items, seen);
            }
            pBag[sKind] = items;
            return items;
        }

        private static void ScanResources(PdfDictionary pResources, string sKind, List<PdfDictionary> items, HashSet<object> seen)
        {
            if (pResources == null || !seen.Add(pResources))
            {
                return;
            }
            foreach (PdfDictionary pItem in ResourceEntries(pResources, sKind).Select(e => e.Value))
            {
                if ((sKind == "/Font" || pItem.Elements.GetName("/Subtype") == "/Image") && seen.Add(pItem))
                {
                    items.Add(pItem);
                }
            }
            foreach (PdfDictionary pForm in ResourceEntries(pResources, "/XObject").Select(e => e.Value).Where(x => x.Elements.GetName("/Subtype") == "/Form"))
            {
                ScanResources(Deref(pForm.Elements["/Resources"]) as PdfDictionary, sKind, items, seen);
            }
        }

        internal static ulong ResourceCount(void* pDoc, string sKind)
        {
            return (ulong)Scanned(pDoc, sKind, false).Count;
        }

        internal static T* ResourceItem<T>(void* pDoc, string sKind, ulong iIndex) where T : unmanaged
        {
            return Ptr<T>(At(Scanned(pDoc, sKind, false), iIndex));
        }

        internal static void ResourceRefresh(void* pDoc, string sKind)
        {
            Scanned(pDoc, sKind, true);
        }

        private static readonly Dictionary<string, PDF_IMAGE_FORMAT> s_Filters = new Dictionary<string, PDF_IMAGE_FORMAT>
        {
            { "/DCTDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG }, { "/FlateDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ZIP },
            { "/LZWDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_LZW }, { "/RunLengthDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_RLE },
            { "/JPXDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JP2 }, { "/CCITTFaxDecode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_CCITT },
            { "/JBIG2Decode", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JBIG2 }, { "", PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_RAW }
        };

        private static string FilterOf(PdfDictionary pImage)
        {
            PdfItem pFilter = Deref(pImage.Elements["/Filter"]);
            return pFilter is PdfArray pArray ? (pArray.Elements.Count > 0 ? pArray.Elements.GetName(0) : "") : (pFilter as PdfName)?.Value ?? "";
        }

        internal static PDF_ImageFormat ImageFormatOf(IImageItem* p)
        {
            PDF_IMAGE_FORMAT eFormat;
            return new PDF_ImageFormat { eFormat = s_Filters.TryGetValue(FilterOf(Obj<PdfDictionary>(p)), out eFormat) ? eFormat : PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ORIGINAL };
        }

        internal static void SetImageFormat(IImageItem* p, PDF_ImageFormat sFormat)
        {
            WriteImage(Obj<PdfDictionary>(p), ImageBitmap(p), sFormat);
        }

        // The image decoded: JPEG as it is, Flate-encoded or raw 8-bit Gray and RGB samples.
        internal static Bitmap ImageBitmap(IImageItem* p)
        {
            PdfDictionary pImage = Obj<PdfDictionary>(p);
            string sFilter = FilterOf(pImage);
            if (sFilter == "/DCTDecode")
            {
                return new Bitmap(Image.FromStream(new MemoryStream(pImage.Stream.Value)));
            }
            PdfItem pSpace = Deref(pImage.Elements["/ColorSpace"]);
            PdfDictionary pProfile = pSpace is PdfArray pArray && pArray.Elements.Count > 1 ? Deref(pArray.Elements[1]) as PdfDictionary : null;
            int n = pProfile != null ? pProfile.Elements.GetInteger("/N") : (pSpace as PdfName)?.Value == "/DeviceGray" ? 1 : (pSpace as PdfName)?.Value == "/DeviceRGB" ? 3 : 0;
            int iWidth = pImage.Elements.GetInteger("/Width"), iHeight = pImage.Elements.GetInteger("/Height");
            if ((sFilter != "" && sFilter != "/FlateDecode") || pImage.Elements.GetInteger("/BitsPerComponent") != 8 || (n != 1 && n != 3))
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, "the image format " + sFilter + " cannot be decoded");
            }
            byte[] data = pImage.Stream.UnfilteredValue;
            Bitmap pBitmap = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb);
            BitmapData pBits = pBitmap.LockBits(new Rectangle(0, 0, iWidth, iHeight), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[pBits.Stride];
            for (int y = 0; y < iHeight; y++)
            {
                for (int x = 0; x < iWidth; x++)
                {
                    int s = (y * iWidth + x) * n;
                    row[x * 3] = data[s + n - 1];
                    row[x * 3 + 1] = data[s + n / 2];
                    row[x * 3 + 2] = data[s];
                }
                Marshal.Copy(row, 0, pBits.Scan0 + y * pBits.Stride, row.Length);
            }
            pBitmap.UnlockBits(pBits);
            return pBitmap;
        }

        // Replaces the image with the Bitmap, written in the document's image format (IImages.Format).
        internal static void SetImageBitmap(IImageItem* p, Bitmap pBitmap)
        {
            PdfDictionary pImage = Obj<PdfDictionary>(p);
            WriteImage(pImage, pBitmap, Get<PDF_ImageFormat>(Ptr<IImages>(DocumentOf(pImage)), "ImageFormat"));
        }

        // An RGB image XObject of the Bitmap (over white where it is transparent): DCT for JPG, raw for RAW, else Flate.
        private static void WriteImage(PdfDictionary pImage, Bitmap pBitmap, PDF_ImageFormat sFormat)
        {
            int iWidth = pBitmap.Width, iHeight = pBitmap.Height;
            Bitmap pFlat = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(pFlat))
            {
                g.Clear(Color.White);
                g.DrawImage(pBitmap, 0, 0, iWidth, iHeight);
            }
            foreach (string sKey in new[] { "/SMask", "/Mask", "/Decode", "/ImageMask", "/Intent" })
            {
                pImage.Elements.Remove(sKey);
            }
            pImage.Elements.SetName("/Type", "/XObject");
            pImage.Elements.SetName("/Subtype", "/Image");
            pImage.Elements.SetInteger("/Width", iWidth);
            pImage.Elements.SetInteger("/Height", iHeight);
            pImage.Elements.SetName("/ColorSpace", "/DeviceRGB");
            pImage.Elements.SetInteger("/BitsPerComponent", 8);
            if (sFormat.eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_JPG)
            {
                MemoryStream pJpeg = new MemoryStream();
                EncoderParameters pParams = new EncoderParameters(1);
                pParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)(sFormat.iQuality == 0 ? 75 : sFormat.iQuality));
                pFlat.Save(pJpeg, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), pParams);
                SetStream(pImage, pJpeg.ToArray(), "/DCTDecode");
                return;
            }
            BitmapData pBits = pFlat.LockBits(new Rectangle(0, 0, iWidth, iHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[pBits.Stride];
            byte[] data = new byte[iWidth * iHeight * 3];
            for (int y = 0; y < iHeight; y++)
            {
                Marshal.Copy(pBits.Scan0 + y * pBits.Stride, row, 0, row.Length);
                for (int x = 0; x < iWidth * 3; x += 3)
                {
                    data[y * iWidth * 3 + x] = row[x + 2];
                    data[y * iWidth * 3 + x + 1] = row[x + 1];
                    data[y * iWidth * 3 + x + 2] = row[x];
                }
            }
            pFlat.UnlockBits(pBits);
            bool bRaw = sFormat.eFormat == PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_RAW;
            SetStream(pImage, bRaw ? data : new FlateDecode().Encode(data, PdfFlateEncodeMode.Default), bRaw ? null : "/FlateDecode");
        }

        // ---- Fonts. A Type0 font's part is its descendant font, which has the descriptor and /CIDSystemInfo.

        private static PdfDictionary FontPart(PdfDictionary pFont)
        {
            return Deref(pFont.Elements["/DescendantFonts"]) is PdfArray pKids && pKids.Elements.Count > 0 ? (PdfDictionary)Deref(pKids.Elements[0]) : pFont;
        }

        internal static IFontItem* FontPart(IFontItem* p)
        {
            return Ptr<IFontItem>(FontPart(Obj<PdfDictionary>(p)));
        }

        private static PdfDictionary FontDescriptor(PdfDictionary pFont)
        {
            return Deref(FontPart(pFont).Elements["/FontDescriptor"]) as PdfDictionary;
        }

        internal static string FontFace(IFontItem* p)
        {
            return Regex.Replace(Get<string>(p, "/BaseFont") ?? "", "^[A-Z]{6}\\+", "");
        }

        internal static PDF_FONT_TYPE FontType(IFontItem* p)
        {
            switch (FontPart(Obj<PdfDictionary>(p)).Elements.GetName("/Subtype"))
            {
                case "/Type1":
                case "/MMType1":
                    return PDF_FONT_TYPE.PDF_FONT_TYPE1;
                case "/TrueType":
                    return PDF_FONT_TYPE.PDF_FONT_TRUETYPE;
                case "/Type3":
                    return PDF_FONT_TYPE.PDF_FONT_TYPE3;
                case "/CIDFontType0":
                    return PDF_FONT_TYPE.PDF_FONT_TYPE1_CID;
                case "/CIDFontType2":
                    return PDF_FONT_TYPE.PDF_FONT_TRUETYPE_CID;
                default:
                    return PDF_FONT_TYPE.PDF_FONT_UNKNOWN;
            }
        }

        private static readonly string[] s_FontFiles = { "/FontFile", "/FontFile2", "/FontFile3" };

        internal static bool FontEmbedded(IFontItem* p)
        {
            PdfDictionary pDescriptor = FontDescriptor(Obj<PdfDictionary>(p));
            return pDescriptor != null && s_FontFiles.Any(pDescriptor.Elements.ContainsKey);
        }

        // Not embedded: drops the font file; embedded: the machine's TTF file of its face.
        internal static void SetFontEmbedded(IFontItem* p, bool bEmbedded)
        {
            if (!bEmbedded)
            {
                PdfDictionary pDescriptor = FontDescriptor(Obj<PdfDictionary>(p));
                foreach (string sKey in pDescriptor == null ? new string[0] : s_FontFiles)
                {
                    pDescriptor.Elements.Remove(sKey);
                }
            }
            else if (!FontEmbedded(p))
            {
                GdiInterop.LOGFONT sFont = FontLogFont(p);
                SetFontFile(p, FontFiles.Find(sFont.lfFaceName, sFont.lfWeight >= 600, sFont.lfItalic != 0));
            }
        }

        // Embeds a TrueType file as the font's /FontFile2 (a font without a descriptor gets one).
        internal static void SetFontFile(IFontItem* p, string sFontFile)
        {
            byte[] data = ReadFile(sFontFile);
            PdfDictionary pPart = FontPart(Obj<PdfDictionary>(p));
            PdfDocument pDoc = DocumentOf(pPart);
            PdfDictionary pDescriptor = FontDescriptor(pPart);
            if (pDescriptor == null)
            {
                pDescriptor = NewIndirect(pDoc);
                pDescriptor.Elements.SetName("/Type", "/FontDescriptor");
                pDescriptor.Elements.SetName("/FontName", pPart.Elements.GetName("/BaseFont"));
                pDescriptor.Elements.SetInteger("/Flags", 32);
                pDescriptor.Elements["/FontBBox"] = Array(-200, -250, 1200, 950);
                pDescriptor.Elements.SetInteger("/ItalicAngle", 0);
                pDescriptor.Elements.SetInteger("/Ascent", 900);
                pDescriptor.Elements.SetInteger("/Descent", -250);
                pDescriptor.Elements.SetInteger("/CapHeight", 700);
                pDescriptor.Elements.SetInteger("/StemV", 80);
                pPart.Elements["/FontDescriptor"] = pDescriptor.Reference;
            }
            PdfDictionary pFile = NewIndirect(pDoc);
            SetStream(pFile, data, null);
            pFile.Elements.SetInteger("/Length1", data.Length);
            foreach (string sKey in s_FontFiles)
            {
                pDescriptor.Elements.Remove(sKey);
            }
            pDescriptor.Elements["/FontFile2"] = pFile.Reference;
            string sSubtype = pPart.Elements.GetName("/Subtype");
            if (sSubtype == "/Type1" || sSubtype == "/CIDFontType0")
            {
                pPart.Elements.SetName("/Subtype", sSubtype == "/Type1" ? "/TrueType" : "/CIDFontType2");
            }
        }

        // Face (without style suffix), weight and italic of the font, from its name and descriptor.
        internal static GdiInterop.LOGFONT FontLogFont(IFontItem* p)
        {
            PdfDictionary pDescriptor = FontDescriptor(Obj<PdfDictionary>(p));
            string sFace = FontFace(p);
            int iFlags = pDescriptor == null ? 0 : pDescriptor.Elements.GetInteger("/Flags");
            int iWeight = pDescriptor == null ? 0 : pDescriptor.Elements.GetInteger("/FontWeight");
            bool bBold = sFace.Contains("Bold") || (iFlags & 0x40000) != 0;
            bool bItalic = sFace.Contains("Italic") || sFace.Contains("Oblique") || (iFlags & 64) != 0 || (pDescriptor != null && pDescriptor.Elements.GetReal("/ItalicAngle") != 0);
            return new GdiInterop.LOGFONT
            {
                lfFaceName = Regex.Replace(sFace, "[,-](Bold|Italic|Oblique|Regular|Roman)+$", ""),
                lfWeight = iWeight != 0 ? iWeight : bBold ? 700 : 400,
                lfItalic = (byte)(bItalic ? 1 : 0),
                lfCharSet = 1
            };
        }

        internal static void SetFontLogFont(IFontItem* p, GdiInterop.LOGFONT sFont)
        {
            bool bBold = sFont.lfWeight >= 600, bItalic = sFont.lfItalic != 0;
            string sName = "/" + sFont.lfFaceName + (bBold || bItalic ? "," + (bBold ? "Bold" : "") + (bItalic ? "Italic" : "") : "");
            PdfDictionary pFont = Obj<PdfDictionary>(p);
            pFont.Elements.SetName("/BaseFont", sName);
            FontPart(pFont).Elements.SetName("/BaseFont", sName);
            PdfDictionary pDescriptor = FontDescriptor(pFont);
            if (pDescriptor != null)
            {
                pDescriptor.Elements.SetName("/FontName", sName);
                pDescriptor.Elements.SetInteger("/FontWeight", sFont.lfWeight == 0 ? 400 : sFont.lfWeight);
                pDescriptor.Elements.SetInteger("/ItalicAngle", bItalic ? -12 : 0);
                pDescriptor.Elements.SetInteger("/Flags", bItalic ? pDescriptor.Elements.GetInteger("/Flags") | 64 : pDescriptor.Elements.GetInteger("/Flags") & ~64);
            }
        }

        // ---- Pictures: the engine object of IPictures is the page; a picture is a content stream of the page
        // that only draws an image XObject ("q w 0 0 h x y cm /Name Do Q").

        private static readonly Regex s_Picture = new Regex(@"^q ([-0-9.]+) 0 0 ([-0-9.]+) ([-0-9.]+) ([-0-9.]+) cm (/\S+) Do Q\s*$");

        private static List<PdfDictionary> Pictures(PdfPage pPage)
        {
            return ContentStreams(pPage).Where(s => s_Picture.IsMatch(Text(s))).ToList();
        }

        private static string PictureContent(PDF_Rect sRect, string sName)
        {
            return "q " + ContentNumber(sRect.dRight - sRect.dLeft) + " 0 0 " + ContentNumber(sRect.dTop - sRect.dBottom) + " " + ContentNumber(sRect.dLeft) + " " + ContentNumber(sRect.dBottom) + " cm " + sName + " Do Q";
        }

        // Draws the Bitmap at the top left of the page, a point a pixel.
        internal static ulong PictureAdd(IPictures* p, Bitmap pBitmap)
        {
            PdfPage pPage = Obj<PdfPage>(p);
            PdfDocument pDoc = DocumentOf(pPage);
            PdfDictionary pImage = NewIndirect(pDoc);
            WriteImage(pImage, pBitmap, Get<PDF_ImageFormat>(Ptr<IImages>(pDoc), "ImageFormat"));
            PDF_Rect sRect = new PDF_Rect { dLeft = pPage.MediaBox.X1, dTop = pPage.MediaBox.Y2, dRight = pPage.MediaBox.X1 + pBitmap.Width, dBottom = pPage.MediaBox.Y2 - pBitmap.Height };
            PdfDictionary pStream = AppendContent(pPage, PictureContent(sRect, AddPageResource(pPage, "/XObject", pImage, "SxIm")));
            return (ulong)Pictures(pPage).FindIndex(s => ReferenceEquals(s, pStream));
        }

        internal static ulong PictureCount(IPictures* p)
        {
            return (ulong)Pictures(Obj<PdfPage>(p)).Count;
        }

        internal static IPicture* PictureItem(IPictures* p, ulong iIndex)
        {
            return Ptr<IPicture>(At(Pictures(Obj<PdfPage>(p)), iIndex));
        }

        internal static ulong PictureIndex(IPictures* p, IPicture* pPicture)
        {
            return (ulong)Pictures(Obj<PdfPage>(p)).FindIndex(s => ReferenceEquals(s, Obj(pPicture)));
        }

        internal static void PictureRemove(IPictures* p, ulong iIndex)
        {
            PdfPage pPage = Obj<PdfPage>(p);
            PdfDictionary pStream = At(Pictures(pPage), iIndex);
            PdfArray pContents = Deref(pPage.Elements["/Contents"]) as PdfArray;
            if (pContents == null)
            {
                pPage.Elements.Remove("/Contents");
            }
            else
            {
                PutInArray(pContents, pStream, false);
            }
        }

        internal static PDF_Rect PictureRect(IPicture* p)
        {
            Match m = s_Picture.Match(Text(Obj<PdfDictionary>(p)));
            Func<int, double> pNum = i => double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
            return new PDF_Rect { dLeft = pNum(3), dBottom = pNum(4), dRight = pNum(3) + pNum(1), dTop = pNum(4) + pNum(2) };
        }

        internal static void SetPictureRect(IPicture* p, PDF_Rect sRect)
        {
            PdfDictionary pStream = Obj<PdfDictionary>(p);
            SetContent(pStream, PictureContent(sRect, s_Picture.Match(Text(pStream)).Groups[5].Value));
        }

        internal static PDF_Quad PictureQuad(IPicture* p)
        {
            PDF_Rect r = PictureRect(p);
            return new PDF_Quad
            {
                sP1 = new PDF_Pos { dX = r.dLeft, dY = r.dTop }, sP2 = new PDF_Pos { dX = r.dRight, dY = r.dTop },
                sP3 = new PDF_Pos { dX = r.dLeft, dY = r.dBottom }, sP4 = new PDF_Pos { dX = r.dRight, dY = r.dBottom }
            };
        }

        internal static IImageItem* PictureImage(IPicture* p)
        {
            PdfDictionary pStream = Obj<PdfDictionary>(p);
            PdfPage pPage = DocumentOf(pStream).Pages.Cast<PdfPage>().First(g => ContentStreams(g).Any(s => ReferenceEquals(s, pStream)));
            string sName = s_Picture.Match(Text(pStream)).Groups[5].Value;
            return Ptr<IImageItem>(ResourceEntries(Deref(pPage.Elements["/Resources"]) as PdfDictionary, "/XObject").First(e => e.Key == sName).Value);
        }

        // ---- Embedded files: the catalog's /Names /EmbeddedFiles name tree (its /Names array: key, file
        // specification, ...). The engine object of IEmbFiles is the document, of IEmbFile the file specification.

        internal static IEmbFiles* EmbFiles(IDocument* pDoc)
        {
            return (IEmbFiles*)pDoc;
        }

        private static PdfArray EmbNames(PdfDocument pDoc)
        {
            return CatalogArray(pDoc, "/Names/EmbeddedFiles/Names");
        }

        private static List<PdfDictionary> EmbSpecs(PdfDocument pDoc)
        {
            return EmbNames(pDoc).Elements.Where((e, i) => i % 2 == 1).Select(e => (PdfDictionary)Deref(e)).ToList();
        }

        internal static ulong EmbFileAdd(IEmbFiles* p)
        {
            PdfDocument pDoc = Obj<PdfDocument>(p);
            PdfDictionary pSpec = NewIndirect(pDoc);
            pSpec.Elements.SetName("/Type", "/Filespec");
            pSpec.Elements["/F"] = ToPdf("");
            pSpec.Elements["/UF"] = ToPdf("");
            SetEmbFileData(pSpec, new byte[0]);
            PdfArray pNames = EmbNames(pDoc);
            pNames.Elements.Add(ToPdf(""));
            pNames.Elements.Add(pSpec.Reference);
            return (ulong)pNames.Elements.Count / 2 - 1;
        }

        internal static IEmbFile* EmbFileItem(IEmbFiles* p, ulong iIndex)
        {
            return Ptr<IEmbFile>(At(EmbSpecs(Obj<PdfDocument>(p)), iIndex));
        }

        internal static ulong EmbFileIndex(IEmbFiles* p, IEmbFile* pFile)
        {
            return (ulong)EmbSpecs(Obj<PdfDocument>(p)).FindIndex(s => ReferenceEquals(s, Obj(pFile)));
        }

        internal static void EmbFileRemove(IEmbFiles* p, ulong iIndex)
        {
            PdfDocument pDoc = Obj<PdfDocument>(p);
            At(EmbSpecs(pDoc), iIndex);
            EmbNames(pDoc).Elements.RemoveAt((int)iIndex * 2 + 1);
            EmbNames(pDoc).Elements.RemoveAt((int)iIndex * 2);
        }

        // The name is the specification's /F and /UF and its key in the name tree.
        internal static void SetEmbFileName(IEmbFile* p, string sName)
        {
            PdfDictionary pSpec = Obj<PdfDictionary>(p);
            pSpec.Elements["/F"] = ToPdf(sName);
            pSpec.Elements["/UF"] = ToPdf(sName);
            PdfArray pNames = EmbNames(DocumentOf(pSpec));
            pNames.Elements[RefIndex(pNames, pSpec) - 1] = ToPdf(sName);
        }

        internal static void SetEmbFileData(IEmbFile* p, CIStreamWrapper* pStream)
        {
            SetEmbFileData(Obj<PdfDictionary>(p), ReadAll(pStream));
        }

        private static void SetEmbFileData(PdfDictionary pSpec, byte[] data)
        {
            PdfDocument pDoc = DocumentOf(pSpec);
            PdfDictionary pFile = NewIndirect(pDoc);
            pFile.Elements.SetName("/Type", "/EmbeddedFile");
            SetStream(pFile, data, null);
            PdfDictionary pParams = new PdfDictionary(pDoc);
            pParams.Elements.SetInteger("/Size", data.Length);
            pParams.Elements["/ModDate"] = ToPdf(DateTime.Now);
            pFile.Elements["/Params"] = pParams;
            PdfDictionary pFiles = new PdfDictionary(pDoc);
            pFiles.Elements["/F"] = pFile.Reference;
            pFiles.Elements["/UF"] = pFile.Reference;
            pSpec.Elements["/EF"] = pFiles;
        }
    }
}
