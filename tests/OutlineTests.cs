using System.Linq;
using Xunit;
using Ev = SX_PDF_LIB_NET.PDF_EVENT_TYPE;
using Act = SX_PDF_LIB_NET.PDF_ACTION_TYPE;

namespace SX_PDF_LIB_NET.Tests;

public class OutlineTests : Library
{
    private static IDocument TwoPages()
    {
        IDocument pDoc = NewDocument();
        pDoc.Pages.Add(99, 99);
        pDoc.Pages.Add(99, 99);
        return pDoc;
    }

    private static IBookmark Add(IBookmarks pList, string sTitle, ulong iPage)
    {
        IBookmark pBM = pList.GetItem(pList.Add());
        pBM.Title = sTitle;
        pBM.Destination.LocDest = new PDF_LinkDestPage { iPage = iPage };
        return pBM;
    }

    private static T Add<T>(IActions pActions, Act eType)
    {
        return (T)pActions.GetItem(pActions.Add(eType));
    }

    private static string Titles(IBookmarks pList)
    {
        return string.Concat(Enumerable.Range(0, 3).Select(i => pList.GetItem((ulong)i)).Select(p => p.Title + p.Destination.LocDest.iPage));
    }

    [Fact]
    public void BookmarkTreeSurvivesSaveAndLoadThenEdits()
    {
        IDocument pDoc = TwoPages();
        Add(Add(pDoc.Bookmarks, "A", 0).Childs, "a", 1);
        IBookmark pB = Add(pDoc.Bookmarks, "B", 1);
        Add(pDoc.Bookmarks, "C", 0);
        Add<IActionJS>(pB.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP), Act.PDF_ACTION_JAVASCRIPT).Script = "x";
        pB.Destination.ExtLink = true;
        pB.Destination.ExtDest = "f";
        IBookmarks pRoot = Reload(pDoc).Bookmarks;
        ILinkDest pDest = pRoot.GetItem(1).Destination;
        Assert.Equal(("A0B1C0", 1ul, true, "f"), (Titles(pRoot), pRoot.GetItem(0).Childs.GetItem(0).Destination.LocDest.iPage, pDest.ExtLink, pDest.ExtDest));
        pDest.ExtLink = false;
        Assert.Equal(("A0B1C0", false), (Titles(pRoot), pDest.ExtLink));
        IActions pActions = pDest.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP);
        pActions.Remove(0);
        Assert.Equal(("x", 2ul), (((IActionJS)pActions.GetItem(0)).Script, pRoot.Move(0, 3)));
        pRoot.Insert(0);
        pRoot.Remove(1);
        Assert.Equal(("0C0A0", 1ul, ulong.MaxValue), (Titles(pRoot), pRoot.IndexOf(pRoot.GetItem(1)), pRoot.GetItem(2).Childs.IndexOf(pRoot.GetItem(1))));
        Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(() => pRoot.Insert(4)).Type);
        Assert.Equal(PDFExceptionType.PDF_INVALIDUSE, Assert.Throws<PDFException>(() => pDest.GetActions((Ev)3)).Type);
    }

    [Fact]
    public void ActionsKeepValuesAndRunOnTheDocument()
    {
        IDocument pDoc = TwoPages();
        IPage pPage = pDoc.Pages.GetItem(0);
        foreach (string sName in new[] { "a", "b" })
        {
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add(sName, PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = sName;
        }
        ILink pLink = pPage.Links.GetItem(pPage.Links.Add());
        Add<IActionURI>(pLink.Destination.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP), Act.PDF_ACTION_URI).URI = "u:a";
        IActions pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
        Add<IActionResetForm>(pActions, Act.PDF_ACTION_RESETFORM).GetList().Attach(pDoc.FormFields.GetItem(1));
        Add<IActionHide>(pActions, Act.PDF_ACTION_HIDE).GetList().Attach((IAnnotation)pLink);
        var pState = Add<IActionSetLayerGroupState>(pActions, Act.PDF_ACTION_SETOCGSTATE);
        ILayerGroups pGroups = pDoc.LayerGroups;
        ILayerGroup pOn = pGroups.GetItem(pGroups.Add("On", true)), pOff = pGroups.GetItem(pGroups.Add("Off", false));
        pState.GetToggleList().Attach(pOn);
        pState.GetToggleList().Attach(pOff);
        pState.GetOnList().Attach(pOff);
        pState.GetOnList().Detach(pOff);
        Assert.Equal((true, false, 2ul), (pState.GetToggleList().InList(pOff), pState.GetOnList().InList(pOff), pActions.IndexOf(pState)));
        pDoc = Reload(pDoc);
        pPage = pDoc.Pages.GetItem(0);
        pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
        var pURI = (IActionURI)pPage.Links.GetItem(0).Destination.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP).GetItem(0);
        Assert.Equal(("u:a", false), (pURI.URI, pURI.Execute()));
        Assert.True(pActions.GetItem(0).Execute() && pActions.GetItem(1).Execute() && pActions.GetItem(2).Execute());
        Assert.Equal(("a", 2ul, false, true), (((ITextInfo)pPage.Controls.GetItem(0)).Value + ((ITextInfo)pPage.Controls.GetItem(1)).Value, ((IAnnotation)pPage.Links.GetItem(0)).Flags & 2, pDoc.LayerGroups.GetItem(0).Visible, pDoc.LayerGroups.GetItem(1).Visible));
    }
}
