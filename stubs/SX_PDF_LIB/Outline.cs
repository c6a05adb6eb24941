// Stand-in for the native engine SX_PDF_LIB: bookmarks, destinations, actions and the lists they name.
// A chain: the items along /Next from a key (an item's children from /First, an event's actions).
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;
using Chain = System.Tuple<PdfSharp.Pdf.PdfDictionary, string>;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    private static readonly string[] s_Events = "/A /AA/D /AA/E /AA/X /AA/Fo /AA/Bl /AA/PO /AA/PC /AA/PV /AA/PI /AA/O /AA/C /OpenAction /AA/WC /AA/WS /AA/DS /AA/WP /AA/DP /AA/K /AA/F /AA/V /AA/C".Split(' ');
    private static readonly string[] s_ActionTypes = "GoTo GoToR GoToE Launch Thread URI Sound Movie Hide Named SubmitForm ResetForm ImportData JavaScript SetOCGState Rendition Trans GoTo3DView".Split(' ');
    private static readonly string[] s_Fits = "/XYZ /Fit - /FitH /FitV /FitR /FitB /FitBH /FitBV".Split(' ');
    private static readonly string[] s_FitArgs = "ltz,,,t,l,lbrt,,t,l".Split(',');

    internal static IBookmarks* Bookmarks(IDocument* pDoc)
    {
        PdfDictionary pCatalog = Walk(Obj(pDoc), "/X", false, out _);
        return Ptr<IBookmarks>(Deref(pCatalog.Elements["/Outlines"] ?? (pCatalog.Elements["/Outlines"] = NewIndirect(Obj<PdfDocument>(pDoc)))));
    }

    internal static IActions* Actions(void* pOwner, PDF_EVENT_TYPE eType)
    {
        PdfDictionary pOwnerDict = Walk(Obj(pOwner), "/X", false, out _);
        string sKey = BitName((long)eType, s_Events);
        return Kept<IActions>(pOwnerDict, sKey, new Chain(pOwnerDict, sKey));
    }

    internal static PDF_ACTION_TYPE ActionType(IAction* pAction)
    {
        int i = System.Array.IndexOf(s_ActionTypes, Get<string>(pAction, "/S"));
        return i < 0 ? 0 : (PDF_ACTION_TYPE)(1 << i);
    }

    private static string BitName(long iValue, string[] names)
    {
        return names.Where((s, k) => 1L << k == iValue).FirstOrDefault() ?? throw Fail(PDFExceptionType.PDF_INVALIDUSE, "unknown type " + iValue);
    }

    private static T* Kept<T>(object o, string sKey, object pNew) where T : unmanaged
    {
        Dictionary<string, object> pBag = Bag(o);
        return Ptr<T>(pBag.TryGetValue(sKey, out object pOld) ? pOld : pBag[sKey] = pNew);
    }

    private static PdfArray ArrayAt(void* p, string sKey)
    {
        PdfDictionary pDict = Walk(Obj(p), sKey, true, out string sLast);
        PdfItem pItem = pDict.Elements[sLast];
        return Deref(pItem) as PdfArray ?? (PdfArray)(pDict.Elements[sLast] = pItem == null ? new PdfArray() : new PdfArray(DocumentOf(pDict), pItem));
    }

    private static Chain AsChain(object o)
    {
        return o as Chain ?? new Chain((PdfDictionary)o, "/First");
    }

    private static List<PdfDictionary> Items(object pChain)
    {
        Chain c = AsChain(pChain);
        PdfItem pItem = Walk(c.Item1, c.Item2, false, out string sLast)?.Elements[sLast];
        List<PdfDictionary> items = new();
        for (; Deref(pItem) is PdfDictionary pDict && !items.Contains(pDict); pItem = pDict.Elements["/Next"])
        {
            items.Add(pDict);
        }
        return items;
    }

    private static void Relink(object pChain, List<PdfDictionary> items)
    {
        Chain c = AsChain(pChain);
        bool bOutline = c.Item2 == "/First";
        for (int i = 0; i < items.Count; i++)
        {
            SetLink(items[i], "/Next", items.ElementAtOrDefault(i + 1));
            if (bOutline)
            {
                SetLink(items[i], "/Prev", items.ElementAtOrDefault(i - 1));
                SetLink(items[i], "/Parent", c.Item1);
            }
        }
        SetLink(Walk(c.Item1, c.Item2, true, out string sLast), sLast, items.FirstOrDefault());
        if (bOutline)
        {
            SetLink(c.Item1, "/Last", items.LastOrDefault());
            for (PdfDictionary pItem = c.Item1; pItem != null; pItem = Deref(pItem.Elements["/Parent"]) as PdfDictionary)
            {
                pItem.Elements.SetInteger("/Count", Visible(pItem));
            }
        }
    }

    private static int Visible(PdfDictionary pItem)
    {
        return Items(pItem).Sum(k => 1 + Visible(k));
    }

    private static void SetLink(PdfDictionary pDict, string sKey, PdfDictionary pTarget)
    {
        pDict.Elements.Remove(sKey);
        if (pTarget != null)
        {
            pDict.Elements[sKey] = pTarget;
        }
    }

    internal static ulong ChainCount(void* pChain)
    {
        return (ulong)Items(Obj(pChain)).Count;
    }

    internal static T* ChainItem<T>(void* pChain, ulong iIndex) where T : unmanaged
    {
        return Ptr<T>(At(Items(Obj(pChain)), iIndex));
    }

    internal static ulong ChainIndexOf(void* pChain, void* pItem)
    {
        return (ulong)Items(Obj(pChain)).IndexOf(Obj<PdfDictionary>(pItem));
    }

    internal static ulong ChainInsert(void* pChain, ulong iBefore, PDF_ACTION_TYPE eType)
    {
        Chain c = AsChain(Obj(pChain));
        PdfDictionary pItem = NewIndirect(DocumentOf(c.Item1));
        pItem.Elements[c.Item2 == "/First" ? "/Title" : "/S"] = c.Item2 == "/First" ? ToPdf("") : new PdfName("/" + BitName((long)eType, s_ActionTypes));
        return Put(c, Items(c), pItem, iBefore);
    }

    internal static ulong ChainMove(void* pChain, ulong iMove, ulong iBefore)
    {
        List<PdfDictionary> items = Items(Obj(pChain));
        PdfDictionary pItem = At(items, iMove);
        items.Remove(pItem);
        return Put(Obj(pChain), items, pItem, iBefore > iMove ? iBefore - 1 : iBefore);
    }

    private static ulong Put(object pChain, List<PdfDictionary> items, PdfDictionary pItem, ulong iBefore)
    {
        if (iBefore > (ulong)items.Count)
        {
            throw OutOfRange(iBefore);
        }
        items.Insert((int)iBefore, pItem);
        Relink(pChain, items);
        return iBefore;
    }

    internal static void ChainRemove(void* pChain, ulong iIndex)
    {
        List<PdfDictionary> items = Items(Obj(pChain));
        items.Remove(At(items, iIndex));
        Relink(Obj(pChain), items);
    }

    internal static void SetName(void* p, string sKey, string sValue)
    {
        Walk(Obj(p), sKey, true, out string sLast).Elements[sLast] = new PdfName("/" + sValue);
    }

    internal static void SetBytes(void* p, string sKey, string sValue)
    {
        Walk(Obj(p), sKey, true, out string sLast).Elements[sLast] = new PdfString(sValue);
    }

    internal static string DestKey(void* pOwner)
    {
        return Get<string>(pOwner, "/A/S") is "GoTo" or "GoToR" ? "/A/D" : "/Dest";
    }

    internal static IAction* GoTo(void* pOwner)
    {
        IActions* pActions = Actions(pOwner, PDF_EVENT_TYPE.PDF_EVENT_ANT_MOUSEUP);
        if (DestKey(pOwner) == "/Dest")
        {
            ChainInsert(pActions, 0, PDF_ACTION_TYPE.PDF_ACTION_GOTO);
            Set<string>(pOwner, "/Dest", null);
        }
        return ChainItem<IAction>(pActions, 0);
    }

    internal static void SetExtLink(void* pOwner, bool bExt)
    {
        PDF_LinkDestPage sDest = GetDest(pOwner, DestKey(pOwner));
        SetName(GoTo(pOwner), "/S", bExt ? "GoToR" : "GoTo");
        SetDest(GoTo(pOwner), sDest);
    }

    internal static PDF_LinkDestPage GetDest(void* p, string sKey)
    {
        PdfDictionary pOwner = Obj<PdfDictionary>(p);
        PdfItem pItem = Deref(Walk(pOwner, sKey, false, out string sLast)?.Elements[sLast]);
        if (pItem is PdfString or PdfName)
        {
            List<PdfItem> names = TreeNames(Walk(DocumentOf(pOwner), "/Names/Dests/X", false, out _)).ToList();
            int i = names.FindIndex(k => Text(k) == Text(pItem));
            pItem = Deref(i < 0 ? Walk(DocumentOf(pOwner), "/Dests/" + Text(pItem), false, out sLast)?.Elements[sLast] : names[i + 1]);
        }
        PdfArray pDest = Deref((pItem as PdfDictionary)?.Elements["/D"] ?? pItem) as PdfArray;
        if (pDest == null)
        {
            return default;
        }
        PdfItem pPage = pDest.Elements[0];
        int iMode = Math.Max(0, System.Array.IndexOf(s_Fits, pDest.Elements.GetName(1)));
        double[] v = "ltrbz".Select(c => s_FitArgs[iMode].IndexOf(c)).Select(i => i < 0 ? 0 : Number(pDest.Elements[i + 2])).ToArray();
        return new PDF_LinkDestPage { iPage = pPage is PdfInteger ? (ulong)Number(pPage) : (ulong)DocumentOf(pOwner).Pages.Cast<PdfPage>().ToList().FindIndex(k => k.Reference == pPage), eMode = (PDF_DEST_DISPLAY_MODE)iMode, dLeft = v[0], dTop = v[1], dRight = v[2], dBottom = v[3], dZoom = v[4] };
    }

    internal static void SetDest(IAction* p, PDF_LinkDestPage sDest)
    {
        PdfDictionary pAction = Obj<PdfDictionary>(p);
        double[] v = { sDest.dLeft, sDest.dTop, sDest.dRight, sDest.dBottom, sDest.dZoom };
        PdfArray pDest = Array(s_FitArgs[(int)sDest.eMode].Select(c => v["ltrbz".IndexOf(c)]).ToArray());
        pDest.Elements.Insert(0, Get<string>(p, "/S") != "GoTo" ? new PdfInteger((int)sDest.iPage) : (PdfItem)At(DocumentOf(pAction).Pages, sDest.iPage).Reference);
        pDest.Elements.Insert(1, new PdfName(s_Fits[(int)sDest.eMode]));
        pAction.Elements["/D"] = pDest;
    }

    internal static string FilePath(void* p, string sKey)
    {
        return Get<string>(p, sKey + "/UF") ?? Get<string>(p, sKey + "/F") ?? Get<string>(p, sKey);
    }

    private static IEnumerable<PdfItem> TreeNames(PdfItem pNode)
    {
        PdfDictionary pDict = Deref(pNode) as PdfDictionary ?? new PdfDictionary();
        return (Deref(pDict.Elements["/Names"]) as PdfArray ?? new PdfArray()).Elements.Concat(Dicts(pDict.Elements["/Kids"]).SelectMany(TreeNames));
    }

    internal static T* ListAt<T>(void* p, string sKey, string sPart = null) where T : unmanaged
    {
        PdfArray pArray = ArrayAt(p, sKey);
        return sPart == null ? Ptr<T>(pArray) : Kept<T>(pArray, sPart, Tuple.Create(pArray, "/" + sPart));
    }

    internal static void* NewList()
    {
        return Ptr<IFieldsList>(new PdfArray());
    }

    private static List<int> Entries(void* pList, void* pItem, out PdfArray pArray, out int iEnd)
    {
        Tuple<PdfArray, string> pPart = Obj(pList) as Tuple<PdfArray, string>;
        PdfArray a = pArray = pPart?.Item1 ?? (PdfArray)Obj(pList);
        int iBegin = pPart == null ? 0 : a.Elements.TakeWhile(e => (e as PdfName)?.Value != pPart.Item2).Count() + 1;
        if (iBegin > a.Elements.Count)
        {
            a.Elements.Add(new PdfName(pPart.Item2));
        }
        iEnd = iBegin + a.Elements.Skip(iBegin).TakeWhile(e => !(e is PdfName)).Count();
        return Enumerable.Range(iBegin, iEnd - iBegin).Where(i => Deref(a.Elements[i]) == Obj(pItem)).Reverse().ToList();
    }

    internal static void ListAttach(void* pList, void* pItem)
    {
        if (Entries(pList, pItem, out PdfArray pArray, out int iEnd).Count == 0)
        {
            pArray.Elements.Insert(iEnd, Obj<PdfDictionary>(pItem).Reference);
        }
    }

    internal static void ListDetach(void* pList, void* pItem)
    {
        Entries(pList, pItem, out PdfArray pArray, out _).ForEach(pArray.Elements.RemoveAt);
    }

    internal static bool ListInList(void* pList, void* pItem)
    {
        return Entries(pList, pItem, out _, out _).Count > 0;
    }

    internal static bool Execute(IAction* p)
    {
        PdfDictionary pAction = Obj<PdfDictionary>(p);
        string sState = null;
        switch (Get<string>(p, "/S"))
        {
            case "ResetForm":
                ResetFields(DocumentOf(pAction), Deref(pAction.Elements["/Fields"]) as PdfArray, GetFlag(p, "/Flags", 1));
                break;
            case "Hide":
                foreach (PdfDictionary pAnnot in Dicts(ArrayAt(p, "/T")))
                {
                    SetFlag(Ptr<IAnnotation>(pAnnot), "/F", 2, Get<string>(p, "/H") != "False");
                }
                break;
            case "SetOCGState":
                foreach (PdfItem pItem in ArrayAt(p, "/State").Elements)
                {
                    ILayerGroup* pGroup = Ptr<ILayerGroup>(Deref(pItem) as PdfDictionary);
                    sState = (pItem as PdfName)?.Value ?? sState;
                    if (pGroup != null)
                    {
                        OCGSetInList(pGroup, "/OFF", sState == "/OFF" || sState == "/Toggle" && !OCGInList(pGroup, "/OFF"));
                    }
                }
                break;
            case "ImportData":
                PdfDictionary pData = Deref(Walk(pAction, "/F/EF/F", false, out string sLast)?.Elements[sLast]) as PdfDictionary;
                ImportFDFData(DocumentOf(pAction), pData?.Stream.UnfilteredValue ?? ReadFile(FilePath(p, "/F")));
                break;
            default:
                // Others need a viewer or the OS.
                return false;
        }
        return true;
    }

    internal static void SubmitData(IAction* p, CIStreamWrapper* pStream)
    {
        IDocument* pDoc = Ptr<IDocument>(DocumentOf(Obj<PdfDictionary>(p)));
        long iFlags = Get<long>(p, "/Flags");
        if ((iFlags & 256) != 0)
        {
            Save(pDoc, null, pStream, null, null, false);
            return;
        }
        ExportForm(pDoc, (iFlags & 32) != 0 ? "XFDF" : (iFlags & 4) != 0 ? "URL" : "FDF", pStream, null, (iFlags & 2) != 0 ? PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL : 0, Ptr<IFieldsList>(Deref(Obj<PdfDictionary>(p).Elements["/Fields"]) as PdfArray));
    }
}
