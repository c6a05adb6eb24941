// Stand-in for the native engine SX_PDF_LIB: bookmarks (the outline), destinations, actions and the lists
// of fields, annotations and layer groups that actions name. Bookmarks are the raw outline item
// dictionaries; an action list is the action at a key of its owner and the actions of its /Next chain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    // The actions of one event of an owner dictionary: the action at Key and its /Next chain.
    internal sealed class ActionList
    {
        internal PdfDictionary Owner;
        internal string Key;
    }

    // One part (/ON, /OFF or /Toggle) of a SetOCGState action's /State array.
    internal sealed class StateList
    {
        internal PdfArray State;
        internal string Name;
    }

    internal static unsafe partial class Engine
    {
        // Keys of the events by bit of PDF_EVENT_TYPE, /S names of the actions by bit of PDF_ACTION_TYPE.
        private static readonly string[] s_Events = { "/A", "/AA/D", "/AA/E", "/AA/X", "/AA/Fo", "/AA/Bl", "/AA/PO", "/AA/PC", "/AA/PV", "/AA/PI", "/AA/O", "/AA/C", "/OpenAction", "/AA/WC", "/AA/WS", "/AA/DS", "/AA/WP", "/AA/DP", "/AA/K", "/AA/F", "/AA/V", "/AA/C" };
        private static readonly string[] s_ActionTypes = { "GoTo", "GoToR", "GoToE", "Launch", "Thread", "URI", "Sound", "Movie", "Hide", "Named", "SubmitForm", "ResetForm", "ImportData", "JavaScript", "SetOCGState", "Rendition", "Trans", "GoTo3DView" };
        // Destination kinds by PDF_DEST_DISPLAY_MODE and their numbers (l left, t top, r right, b bottom, z zoom).
        private static readonly string[] s_Fits = { "/XYZ", "/Fit", null, "/FitH", "/FitV", "/FitR", "/FitB", "/FitBH", "/FitBV" };
        private static readonly string[] s_FitArgs = { "ltz", "", "", "t", "l", "lbrt", "", "t", "l" };

        internal static IBookmarks* Bookmarks(IDocument* pDoc)
        {
            PdfDictionary pCatalog = Obj<PdfDocument>(pDoc).Internals.Catalog;
            PdfDictionary pOutlines = Deref(pCatalog.Elements["/Outlines"]) as PdfDictionary;
            if (pOutlines == null)
            {
                pOutlines = NewIndirect(Obj<PdfDocument>(pDoc));
                pOutlines.Elements.SetName("/Type", "/Outlines");
                pCatalog.Elements["/Outlines"] = pOutlines.Reference;
            }
            return Ptr<IBookmarks>(pOutlines);
        }

        // pOwner: a document (its catalog's /OpenAction and /AA), a page, or an annotation, field, outline
        // item or link destination dictionary.
        internal static IActions* Actions(void* pOwner, PDF_EVENT_TYPE eType)
        {
            object o = Obj(pOwner);
            PdfDictionary pOwnerDict = o is PdfDocument ? ((PdfDocument)o).Internals.Catalog : (PdfDictionary)o;
            string sKey = s_Events[Bit((long)eType, s_Events.Length)];
            Dictionary<string, object> pBag = Bag(pOwnerDict);
            object pList;
            if (!pBag.TryGetValue("Actions" + sKey, out pList))
            {
                pBag["Actions" + sKey] = pList = new ActionList { Owner = pOwnerDict, Key = sKey };
            }
            return Ptr<IActions>(pList);
        }

        internal static PDF_ACTION_TYPE ActionType(IAction* pAction)
        {
            int i = System.Array.IndexOf(s_ActionTypes, Get<string>(pAction, "/S"));
            return i < 0 ? 0 : (PDF_ACTION_TYPE)(1 << i);
        }

        private static int Bit(long iValue, int iCount)
        {
            for (int i = 0; i < iCount; i++)
            {
                if (iValue == 1L << i)
                {
                    return i;
                }
            }
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, iValue + " is not one known type");
        }

        private static PdfItem Ref(PdfDictionary pDict)
        {
            return pDict.IsIndirect ? (PdfItem)pDict.Reference : pDict;
        }

        private static PdfArray ArrayAt(PdfDictionary pDict, string sKey)
        {
            PdfArray pArray = Deref(pDict.Elements[sKey]) as PdfArray;
            if (pArray == null)
            {
                pArray = new PdfArray();
                if (pDict.Elements[sKey] != null)
                {
                    pArray.Elements.Add(pDict.Elements[sKey]);    // a single item becomes the list's first
                }
                pDict.Elements[sKey] = pArray;
            }
            return pArray;
        }

        // The items of a chain: the children of an outline item (or of /Outlines), or an action list.
        private static List<PdfDictionary> Items(object pChain)
        {
            List<PdfDictionary> items = new List<PdfDictionary>();
            ActionList pActions = pChain as ActionList;
            if (pActions != null)
            {
                string sLast;
                PdfDictionary pHolder = Walk(pActions.Owner, pActions.Key, false, out sLast);
                PdfDictionary pFirst = pHolder == null ? null : Deref(pHolder.Elements[sLast]) as PdfDictionary;
                AddActions(items, pFirst);
                return items;
            }
            for (PdfDictionary pItem = Deref(((PdfDictionary)pChain).Elements["/First"]) as PdfDictionary; pItem != null && !items.Contains(pItem); pItem = Deref(pItem.Elements["/Next"]) as PdfDictionary)
            {
                items.Add(pItem);
            }
            return items;
        }

        // An action and its /Next actions (a dictionary or an array of them), depth first.
        private static void AddActions(List<PdfDictionary> items, PdfItem pItem)
        {
            pItem = Deref(pItem);
            if (pItem is PdfArray)
            {
                foreach (PdfItem pNext in ((PdfArray)pItem).Elements)
                {
                    AddActions(items, pNext);
                }
            }
            else if (pItem is PdfDictionary && !items.Contains((PdfDictionary)pItem))
            {
                items.Add((PdfDictionary)pItem);
                AddActions(items, ((PdfDictionary)pItem).Elements["/Next"]);
            }
        }

        // Writes a chain's links after a change: /Next (and for outline items /Prev, /Parent, /First, /Last, /Count).
        private static void Relink(object pChain, List<PdfDictionary> items)
        {
            PdfDictionary pParent = pChain as PdfDictionary;
            for (int i = 0; i < items.Count; i++)
            {
                SetLink(items[i], "/Next", i + 1 < items.Count ? items[i + 1] : null);
                if (pParent != null)
                {
                    SetLink(items[i], "/Prev", i > 0 ? items[i - 1] : null);
                    SetLink(items[i], "/Parent", pParent);
                }
            }
            if (pParent == null)
            {
                ActionList pActions = (ActionList)pChain;
                string sLast;
                SetLink(Walk(pActions.Owner, pActions.Key, true, out sLast), sLast, items.FirstOrDefault());
                return;
            }
            SetLink(pParent, "/First", items.FirstOrDefault());
            SetLink(pParent, "/Last", items.LastOrDefault());
            // /Count: the open descendants, negative for a closed item; /Outlines counts all that show.
            for (PdfDictionary pItem = pParent; pItem != null; pItem = Deref(pItem.Elements["/Parent"]) as PdfDictionary)
            {
                int iCount = Visible(pItem);
                bool bRoot = pItem.Elements["/Parent"] == null;
                if (iCount == 0 && !bRoot)
                {
                    pItem.Elements.Remove("/Count");
                }
                else
                {
                    pItem.Elements.SetInteger("/Count", !bRoot && pItem.Elements.GetInteger("/Count") < 0 ? -iCount : iCount);
                }
            }
        }

        private static int Visible(PdfDictionary pItem)
        {
            return Items(pItem).Sum(k => 1 + (k.Elements.GetInteger("/Count") >= 0 ? Visible(k) : 0));
        }

        private static void SetLink(PdfDictionary pDict, string sKey, PdfDictionary pTarget)
        {
            if (pTarget == null)
            {
                pDict.Elements.Remove(sKey);
            }
            else
            {
                pDict.Elements[sKey] = Ref(pTarget);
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

        // The index of an item, ulong.MaxValue when it is not in the chain.
        internal static ulong ChainIndexOf(void* pChain, void* pItem)
        {
            object o = Obj(pItem);
            return (ulong)Items(Obj(pChain)).FindIndex(d => ReferenceEquals(d, o));
        }

        // A new outline item, or a new action of type eType, before the item at iBefore (at the end when
        // iBefore is the count). A link or outline item that has a /Dest and gets its first /A action keeps
        // the destination as a GoTo action at the head of the chain.
        internal static ulong ChainInsert(void* pChain, ulong iBefore, PDF_ACTION_TYPE eType)
        {
            object o = Obj(pChain);
            List<PdfDictionary> items = Items(o);
            if (iBefore > (ulong)items.Count)
            {
                throw OutOfRange(iBefore);
            }
            ActionList pActions = o as ActionList;
            PdfDictionary pItem;
            if (pActions == null)
            {
                pItem = NewIndirect(DocumentOf((PdfDictionary)o));
                pItem.Elements["/Title"] = new PdfString("");
            }
            else
            {
                pItem = NewAction(pActions.Owner, s_ActionTypes[Bit((long)eType, s_ActionTypes.Length)]);
                if (pActions.Key == "/A" && pActions.Owner.Elements["/Dest"] != null)
                {
                    PdfDictionary pGoTo = NewAction(pActions.Owner, "GoTo");
                    pGoTo.Elements["/D"] = pActions.Owner.Elements["/Dest"];
                    pActions.Owner.Elements.Remove("/Dest");
                    items.Insert(0, pGoTo);
                    iBefore++;
                }
            }
            items.Insert((int)iBefore, pItem);
            Relink(o, items);
            return iBefore;
        }

        // Moves an item before the one at iBefore (to the end when iBefore is the count); its new index.
        internal static ulong ChainMove(void* pChain, ulong iMove, ulong iBefore)
        {
            object o = Obj(pChain);
            List<PdfDictionary> items = Items(o);
            PdfDictionary pItem = At(items, iMove);
            if (iBefore > (ulong)items.Count)
            {
                throw OutOfRange(iBefore);
            }
            ulong iNew = iBefore > iMove ? iBefore - 1 : iBefore;
            items.RemoveAt((int)iMove);
            items.Insert((int)iNew, pItem);
            Relink(o, items);
            return iNew;
        }

        internal static void ChainRemove(void* pChain, ulong iIndex)
        {
            object o = Obj(pChain);
            List<PdfDictionary> items = Items(o);
            At(items, iIndex);
            items.RemoveAt((int)iIndex);
            Relink(o, items);
        }

        // A value written as a PDF name, or as a byte string (URLs, named destinations).
        internal static void SetName(void* p, string sKey, string sValue)
        {
            string sLast;
            Walk(Obj(p), sKey, true, out sLast).Elements[sLast] = new PdfName("/" + sValue);
        }

        internal static void SetBytes(void* p, string sKey, string sValue)
        {
            string sLast;
            Walk(Obj(p), sKey, true, out sLast).Elements[sLast] = new PdfString(sValue);
        }

        // The key of a link's or outline item's destination: its GoTo or GoToR action's /D, else /Dest.
        // bMake: the owner is to get a destination, so an owner with other actions gets a GoTo at their head.
        internal static string DestKey(void* pOwner, bool bMake)
        {
            string sType = Get<string>(pOwner, "/A/S");
            if (sType == "GoTo" || sType == "GoToR")
            {
                return "/A/D";
            }
            if (sType == null || !bMake)
            {
                return "/Dest";
            }
            ActionList pActions = Obj<ActionList>(Actions(pOwner, PDF_EVENT_TYPE.PDF_EVENT_ANT_MOUSEUP));
            List<PdfDictionary> items = Items(pActions);
            items.Insert(0, NewAction(pActions.Owner, "GoTo"));
            Relink(pActions, items);
            return "/A/D";
        }

        // Makes a link's destination remote (a GoToR action: the page is a number of the other file) or local.
        internal static void SetExtLink(ILinkDest* pOwner, bool bExt)
        {
            if ((Get<string>(pOwner, "/A/S") == "GoToR") == bExt)
            {
                return;
            }
            PdfDictionary pOwnerDict = Obj<PdfDictionary>(pOwner);
            string sKey = DestKey(pOwner, false), sLast;
            PdfDictionary pHolder = Walk(pOwnerDict, sKey, false, out sLast);
            bool bHasDest = pHolder != null && pHolder.Elements[sLast] != null;
            PDF_LinkDestPage sDest = GetDest(pOwner, sKey);
            if (pOwnerDict.Elements["/A"] == null)
            {
                pOwnerDict.Elements["/A"] = NewAction(pOwnerDict, "GoTo").Reference;
                pOwnerDict.Elements.Remove("/Dest");
            }
            DestKey(pOwner, true);
            PdfDictionary pAction = (PdfDictionary)Deref(pOwnerDict.Elements["/A"]);
            pAction.Elements.SetName("/S", bExt ? "/GoToR" : "/GoTo");
            if (bExt)
            {
                pAction.Elements["/F"] = new PdfString("");
            }
            else
            {
                pAction.Elements.Remove("/F");
            }
            if (bHasDest)
            {
                SetDest(pOwner, "/A/D", sDest);
            }
        }

        private static PdfDictionary NewAction(PdfDictionary pOwner, string sType)
        {
            PdfDictionary pAction = NewIndirect(DocumentOf(pOwner));
            pAction.Elements.SetName("/Type", "/Action");
            pAction.Elements.SetName("/S", "/" + sType);
            return pAction;
        }

        // The name of a named destination at the key path; null for an explicit one.
        internal static string DestName(void* p, string sKey)
        {
            string sLast;
            PdfDictionary pDict = Walk(Obj(p), sKey, false, out sLast);
            PdfItem pItem = pDict == null ? null : Deref(pDict.Elements[sLast]);
            return pItem is PdfString || pItem is PdfName ? (string)FromPdf(pItem, typeof(string)) : null;
        }

        // A destination at the key path: [page /XYZ left top zoom] and the other kinds; the page is the
        // reference of a page of the owner's document, or a page number for GoToR and GoToE actions.
        internal static PDF_LinkDestPage GetDest(void* p, string sKey)
        {
            PdfDictionary pOwner = Obj<PdfDictionary>(p);
            string sLast;
            PdfDictionary pHolder = Walk(pOwner, sKey, false, out sLast);
            PDF_LinkDestPage sDest = new PDF_LinkDestPage();
            PdfArray pDest = pHolder == null ? null : Explicit(DocumentOf(pOwner), pHolder.Elements[sLast]);
            if (pDest == null || pDest.Elements.Count < 2)
            {
                return sDest;
            }
            PdfPages pPages = DocumentOf(pOwner).Pages;
            PdfItem pPage = pDest.Elements[0];
            sDest.iPage = pPage is PdfInteger ? (ulong)Number(pPage) : ulong.MaxValue;
            for (int i = 0; i < pPages.Count && !(pPage is PdfInteger); i++)
            {
                sDest.iPage = ReferenceEquals(pPages[i].Reference, pPage) ? (ulong)i : sDest.iPage;
            }
            sDest.eMode = (PDF_DEST_DISPLAY_MODE)Math.Max(0, System.Array.IndexOf(s_Fits, pDest.Elements.GetName(1)));
            double[] values = new double[5];
            string sArgs = s_FitArgs[(int)sDest.eMode];
            for (int i = 0; i < sArgs.Length && i + 2 < pDest.Elements.Count; i++)
            {
                values["ltrbz".IndexOf(sArgs[i])] = Number(pDest.Elements[i + 2]);
            }
            sDest.dLeft = values[0];
            sDest.dTop = values[1];
            sDest.dRight = values[2];
            sDest.dBottom = values[3];
            sDest.dZoom = values[4];
            return sDest;
        }

        internal static void SetDest(void* p, string sKey, PDF_LinkDestPage sDest)
        {
            PdfDictionary pOwner = Obj<PdfDictionary>(p);
            int iMode = (int)sDest.eMode;
            if (iMode < 0 || iMode >= s_Fits.Length || s_Fits[iMode] == null)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "unknown destination mode " + sDest.eMode);
            }
            string sLast;
            PdfDictionary pHolder = Walk(pOwner, sKey, true, out sLast);
            string sType = pHolder.Elements.GetName("/S");
            PdfArray pDest = new PdfArray();
            pDest.Elements.Add(sType == "/GoToR" || sType == "/GoToE" ? (PdfItem)new PdfInteger((int)sDest.iPage) : At(DocumentOf(pOwner).Pages, sDest.iPage).Reference);
            pDest.Elements.Add(new PdfName(s_Fits[iMode]));
            double[] values = { sDest.dLeft, sDest.dTop, sDest.dRight, sDest.dBottom, sDest.dZoom };
            foreach (char c in s_FitArgs[iMode])
            {
                pDest.Elements.Add(new PdfReal(values["ltrbz".IndexOf(c)]));
            }
            pHolder.Elements[sLast] = pDest;
        }

        // An explicit destination: a named one looked up in the catalog's /Dests or /Names /Dests tree.
        private static PdfArray Explicit(PdfDocument pDoc, PdfItem pItem)
        {
            pItem = Deref(pItem);
            if (pItem is PdfString || pItem is PdfName)
            {
                string sName = (string)FromPdf(pItem, typeof(string));
                PdfDictionary pCatalog = pDoc.Internals.Catalog;
                PdfDictionary pDests = Deref(pCatalog.Elements["/Dests"]) as PdfDictionary;
                string sLast;
                PdfDictionary pNames = Walk(pCatalog, "/Names/Dests", false, out sLast);
                pItem = (pDests == null ? null : Deref(pDests.Elements["/" + sName])) ?? NameTree(pNames == null ? null : Deref(pNames.Elements[sLast]) as PdfDictionary, sName);
            }
            if (pItem is PdfDictionary)
            {
                pItem = Deref(((PdfDictionary)pItem).Elements["/D"]);
            }
            return pItem as PdfArray;
        }

        private static PdfItem NameTree(PdfDictionary pNode, string sName)
        {
            if (pNode == null)
            {
                return null;
            }
            PdfArray pNames = Deref(pNode.Elements["/Names"]) as PdfArray;
            for (int i = 0; pNames != null && i + 1 < pNames.Elements.Count; i += 2)
            {
                if ((string)FromPdf(pNames.Elements[i], typeof(string)) == sName)
                {
                    return Deref(pNames.Elements[i + 1]);
                }
            }
            PdfArray pKids = Deref(pNode.Elements["/Kids"]) as PdfArray;
            return pKids == null ? null : pKids.Elements.Select(k => NameTree(Deref(k) as PdfDictionary, sName)).FirstOrDefault(v => v != null);
        }

        // The list at the key path of an action (/Fields, /T, /State), made when missing; sSection names the
        // part of a /State array that the list is.
        internal static T* ListAt<T>(void* p, string sKey, string sSection = null) where T : unmanaged
        {
            string sLast;
            PdfArray pArray = ArrayAt(Walk(Obj(p), sKey, true, out sLast), sLast);
            if (sSection == null)
            {
                return Ptr<T>(pArray);
            }
            Dictionary<string, object> pBag = Bag(pArray);
            object pList;
            if (!pBag.TryGetValue(sSection, out pList))
            {
                pBag[sSection] = pList = new StateList { State = pArray, Name = "/" + sSection };
            }
            return Ptr<T>(pList);
        }

        internal static void* NewList()
        {
            return Ptr<IFieldsList>(new PdfArray());
        }

        // The items of a list: the whole array, or the part of a /State array after its section's name
        // (iBegin -1 when the array has no such section).
        private static PdfArray Range(void* pList, out int iBegin, out int iEnd)
        {
            object o = Obj(pList);
            StateList pState = o as StateList;
            PdfArray pArray = pState == null ? (PdfArray)o : pState.State;
            iBegin = pState == null ? 0 : -1;
            iEnd = pState == null ? pArray.Elements.Count : -1;
            for (int i = 0; pState != null && i < pArray.Elements.Count; i++)
            {
                PdfName pName = pArray.Elements[i] as PdfName;
                if (pName != null && iBegin >= 0)
                {
                    break;
                }
                if (pName != null && pName.Value == pState.Name)
                {
                    iBegin = i + 1;
                }
                iEnd = iBegin >= 0 ? i + 1 : -1;
            }
            return pArray;
        }

        // An entry of a list names an item: a reference to its dictionary, or a field's full name.
        private static bool Names(PdfItem pEntry, PdfDictionary pItem)
        {
            return ReferenceEquals(Deref(pEntry), pItem) || pEntry is PdfString && ((PdfString)pEntry).Value == FieldName(pItem);
        }

        internal static void ListAttach(void* pList, void* pItem)
        {
            if (ListInList(pList, pItem))
            {
                return;
            }
            int iBegin, iEnd;
            PdfArray pArray = Range(pList, out iBegin, out iEnd);
            if (iBegin < 0)
            {
                pArray.Elements.Add(new PdfName(((StateList)Obj(pList)).Name));
                iEnd = pArray.Elements.Count;
            }
            pArray.Elements.Insert(iEnd, Ref(Obj<PdfDictionary>(pItem)));
        }

        internal static void ListDetach(void* pList, void* pItem)
        {
            int iBegin, iEnd;
            PdfArray pArray = Range(pList, out iBegin, out iEnd);
            for (int i = iEnd - 1; i >= iBegin && i >= 0; i--)
            {
                if (Names(pArray.Elements[i], Obj<PdfDictionary>(pItem)))
                {
                    pArray.Elements.RemoveAt(i);
                }
            }
        }

        internal static bool ListInList(void* pList, void* pItem)
        {
            int iBegin, iEnd;
            PdfArray pArray = Range(pList, out iBegin, out iEnd);
            for (int i = Math.Max(iBegin, 0); i < iEnd; i++)
            {
                if (Names(pArray.Elements[i], Obj<PdfDictionary>(pItem)))
                {
                    return true;
                }
            }
            return false;
        }

        // A field's full name: the /T of it and its parents, joined by dots; null for a dictionary without /T.
        private static string FieldName(PdfDictionary pField)
        {
            string sName = null;
            for (; pField != null && pField.Elements["/T"] != null; pField = Deref(pField.Elements["/Parent"]) as PdfDictionary)
            {
                sName = (string)FromPdf(pField.Elements["/T"], typeof(string)) + (sName == null ? "" : "." + sName);
            }
            return sName;
        }

        // The fields of the tree under pItem (a field or an array of fields), parents first.
        private static List<PdfDictionary> FieldTree(PdfItem pItem, List<PdfDictionary> fields)
        {
            pItem = Deref(pItem);
            if (pItem is PdfArray)
            {
                foreach (PdfItem pKid in ((PdfArray)pItem).Elements)
                {
                    FieldTree(pKid, fields);
                }
            }
            else if (pItem is PdfDictionary && ((PdfDictionary)pItem).Elements["/T"] != null)
            {
                fields.Add((PdfDictionary)pItem);
                FieldTree(((PdfDictionary)pItem).Elements["/Kids"], fields);
            }
            return fields;
        }

        // The dictionaries that an action's list (an array, or one entry) names.
        private static List<PdfDictionary> Listed(PdfDocument pDoc, PdfItem pList)
        {
            List<PdfDictionary> fields = FieldTree(Walk(pDoc.Internals.Catalog, "/AcroForm/Fields", false, out string sLast)?.Elements[sLast], new List<PdfDictionary>());
            IEnumerable<PdfItem> entries = Deref(pList) is PdfArray ? ((PdfArray)Deref(pList)).Elements : pList == null ? Enumerable.Empty<PdfItem>() : new[] { pList };
            return entries.Select(e => Deref(e) as PdfDictionary ?? fields.FirstOrDefault(f => Names(e, f))).Where(d => d != null).ToList();
        }

        private static void SetHidden(PdfDictionary pDict, bool bHide)
        {
            int iFlags = pDict.Elements.GetInteger("/F");
            pDict.Elements.SetInteger("/F", bHide ? iFlags | 2 : iFlags & ~2);
            foreach (PdfDictionary pKid in (Deref(pDict.Elements["/Kids"]) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>() ?? Enumerable.Empty<PdfDictionary>())
            {
                SetHidden(pKid, bHide);
            }
        }

        private static bool Drop(PdfArray pArray, PdfDictionary pItem)
        {
            int iCount = pArray.Elements.Count;
            for (int i = iCount - 1; i >= 0; i--)
            {
                if (ReferenceEquals(Deref(pArray.Elements[i]), pItem))
                {
                    pArray.Elements.RemoveAt(i);
                }
            }
            return pArray.Elements.Count < iCount;
        }

        // Runs the actions whose effect is on the document; true when it acted.
        internal static bool Execute(IAction* p)
        {
            PdfDictionary pAction = Obj<PdfDictionary>(p);
            PdfDocument pDoc = DocumentOf(pAction);
            string sLast;
            switch (pAction.Elements.GetName("/S"))
            {
                case "/ResetForm":
                    ResetFields(pDoc, Deref(pAction.Elements["/Fields"]) as PdfArray, (pAction.Elements.GetInteger("/Flags") & 1) != 0);
                    return true;
                case "/Hide":
                    foreach (PdfDictionary pDict in Listed(pDoc, pAction.Elements["/T"]))
                    {
                        SetHidden(pDict, !(Deref(pAction.Elements["/H"]) is PdfBoolean) || ((PdfBoolean)Deref(pAction.Elements["/H"])).Value);
                    }
                    return true;
                case "/SetOCGState":
                    PdfDictionary pConfig = Walk(pDoc.Internals.Catalog, "/OCProperties/D/ON", true, out sLast);
                    PdfArray pOn = ArrayAt(pConfig, "/ON"), pOff = ArrayAt(pConfig, "/OFF");
                    string sState = null;
                    foreach (PdfItem pItem in (Deref(pAction.Elements["/State"]) as PdfArray)?.Elements ?? Enumerable.Empty<PdfItem>())
                    {
                        if (pItem is PdfName)
                        {
                            sState = ((PdfName)pItem).Value;
                        }
                        else if (Deref(pItem) is PdfDictionary pOCG)
                        {
                            bool bWasOn = Drop(pOn, pOCG), bWasOff = Drop(pOff, pOCG);
                            bool bVisible = bWasOn || !bWasOff && pConfig.Elements.GetName("/BaseState") != "/OFF";
                            (sState == "/ON" || sState == "/Toggle" && !bVisible ? pOn : pOff).Elements.Add(Ref(pOCG));
                        }
                    }
                    return true;
                case "/ImportData":
                    PdfItem pFile = Deref(pAction.Elements["/F"]);
                    PdfDictionary pStream = pFile is PdfDictionary ? Deref(Walk((PdfDictionary)pFile, "/EF/F", false, out sLast)?.Elements[sLast]) as PdfDictionary : null;
                    ImportFDFData(pDoc, pStream != null ? pStream.Stream.UnfilteredValue : ReadFile((string)FromPdf(pFile is PdfDictionary ? ((PdfDictionary)pFile).Elements["/F"] : pFile, typeof(string))));
                    return true;
                default:
                    // GoTo, GoToR, GoToE, Launch, Thread, URI, Sound, Movie, Named, SubmitForm, JavaScript, Rendition,
                    // Trans and GoTo3DView need a viewer, a browser or the OS, which the stand-in does not have.
                    return false;
            }
        }

        // Makes an action's /F a file specification dictionary of its document (a path string becomes its
        // /F) with an /EF dictionary for the embedded data; the action.
        internal static IAction* FileSpec(IAction* p)
        {
            PdfDictionary pAction = Obj<PdfDictionary>(p);
            PdfDocument pDoc = DocumentOf(pAction);
            PdfDictionary pSpec = Deref(pAction.Elements["/F"]) as PdfDictionary;
            if (pSpec == null)
            {
                pSpec = new PdfDictionary(pDoc);
                pSpec.Elements.SetName("/Type", "/Filespec");
                if (pAction.Elements["/F"] != null)
                {
                    pSpec.Elements["/F"] = pAction.Elements["/F"];
                }
                pAction.Elements["/F"] = pSpec;
            }
            if (!(Deref(pSpec.Elements["/EF"]) is PdfDictionary))
            {
                pSpec.Elements["/EF"] = new PdfDictionary(pDoc);
            }
            return p;
        }

        // The form data that a SubmitForm action sends, in its format: the document (SubmitPDF), XFDF,
        // an HTML form's query string, or FDF. Flags: 1 exclude the listed fields, 2 include fields
        // without a value, 4 HTML form, 32 XFDF, 256 PDF.
        internal static void SubmitData(IAction* p, CIStreamWrapper* pStream)
        {
            PdfDictionary pAction = Obj<PdfDictionary>(p);
            PdfDocument pDoc = DocumentOf(pAction);
            int iFlags = pAction.Elements.GetInteger("/Flags");
            if ((iFlags & 256) != 0)
            {
                WriteAll(pStream, Save(Ptr<IDocument>(pDoc), null, null, false));
                return;
            }
            string sLast;
            List<PdfDictionary> all = FieldTree(Walk(pDoc.Internals.Catalog, "/AcroForm/Fields", false, out sLast)?.Elements[sLast], new List<PdfDictionary>());
            List<PdfDictionary> listed = Listed(pDoc, pAction.Elements["/Fields"]).SelectMany(f => FieldTree(f, new List<PdfDictionary>())).ToList();
            IEnumerable<PdfDictionary> fields = pAction.Elements["/Fields"] == null ? all : (iFlags & 1) != 0 ? all.Except(listed) : listed;
            var values = fields.Where(f => FieldTree(f.Elements["/Kids"], new List<PdfDictionary>()).Count == 0)
                .Select(f => new { Name = FieldName(f), Value = (string)FromPdf(f.Elements["/V"], typeof(string)) })
                .Where(v => v.Value != null || (iFlags & 2) != 0).ToList();
            string sData;
            if ((iFlags & 32) != 0)
            {
                sData = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><fields>"
                    + string.Concat(values.Select(v => "<field name=\"" + System.Security.SecurityElement.Escape(v.Name) + "\"><value>" + System.Security.SecurityElement.Escape(v.Value ?? "") + "</value></field>"))
                    + "</fields></xfdf>\n";
            }
            else if ((iFlags & 4) != 0)
            {
                sData = string.Join("&", values.Select(v => Uri.EscapeDataString(v.Name) + "=" + Uri.EscapeDataString(v.Value ?? "")));
            }
            else
            {
                sData = "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [" + string.Concat(values.Select(v => " << /T " + FdfString(v.Name) + " /V " + FdfString(v.Value ?? "") + " >>"))
                    + " ] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
            }
            WriteAll(pStream, Encoding.UTF8.GetBytes(sData));
        }

        private static string FdfString(string sValue)
        {
            if (sValue.Any(c => c > 126))
            {
                return "<FEFF" + string.Concat(sValue.Select(c => ((int)c).ToString("X4"))) + ">";
            }
            return "(" + sValue.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")";
        }
    }
}
