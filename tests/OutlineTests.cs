/*
 * Tests bookmark trees and the action lists attached to bookmarks, the document and link targets,
 * mostly checked after a save and reload. The helpers add a bookmark with a title and a local
 * page, add an action and cast it to its interface, and render the first three bookmarks as title
 * plus page, such as "A0B1C0", so one string checks order and destinations together.
 */
using System.Linq;
using Xunit;
using Ev = SX_PDF_LIB_NET.PDF_EVENT_TYPE;
using Act = SX_PDF_LIB_NET.PDF_ACTION_TYPE;

namespace SX_PDF_LIB_NET.Tests;

public class OutlineTests : Library
{
    private static IBookmark Add(IBookmarks pList, string sTitle, ulong iPage)
    {
        IBookmark pBM = pList.GetItem(pList.Add());
        pBM.Title = sTitle;
        pBM.Destination.LocDest = new() { iPage = iPage };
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
    public void BookmarkTreeSurvivesReloadAndEdits()
    {
        IDocument pDoc = NewDocument();
        pDoc.Pages.Add(99, 99);
        pDoc.Pages.Add(99, 99);
        Add(Add(pDoc.Bookmarks, "A", 0).Childs, "a", 1);
        IBookmark pB = Add(pDoc.Bookmarks, "B", 1);
        Add(pDoc.Bookmarks, "C", 0);
        Add<IActionJS>(pB.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP), Act.PDF_ACTION_JAVASCRIPT).Script = "x";
        pB.Destination.ExtLink = true;
        // B carries a mouse-up script and an external-link flag; the reload checks both, and the
        // child under A keeps page 1.
        IBookmarks pRoot = Reload(pDoc).Bookmarks;
        ILinkDest pDest = pRoot.GetItem(1).Destination;
        Assert.Equal(("A0B1C0", 1ul, true), (Titles(pRoot), pRoot.GetItem(0).Childs.GetItem(0).Destination.LocDest.iPage, pDest.ExtLink));
        pDest.ExtLink = false;
        Assert.Equal("A0B1C0False", Titles(pRoot) + pDest.ExtLink);
        IActions pActions = pDest.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP);
        pActions.Remove(0);
        // Moving A from index 0 past the end returns its new index 2, leaving B, C, A.
        Assert.Equal(("x", 2ul), (((IActionJS)pActions.GetItem(0)).Script, pRoot.Move(0, 3)));
        // Insert adds an untitled bookmark at 0 and Remove(1) drops B, so the titles read "", C,
        // A, each with page 0, giving "0C0A0".
        pRoot.Insert(0);
        pRoot.Remove(1);
        // C is not a child of A, so IndexOf returns ulong.MaxValue; Insert(4) is past the count of
        // 3.
        Assert.Equal(("0C0A0", ulong.MaxValue, PDFExceptionType.PDF_OUTOFRANGE, PDFExceptionType.PDF_INVALIDUSE), (Titles(pRoot), pRoot.GetItem(2).Childs.IndexOf(pRoot.GetItem(1)), Assert.Throws<PDFException>(() => pRoot.Insert(4)).Type, Assert.Throws<PDFException>(() => pDest.GetActions((Ev)3)).Type));
    }

    [Fact]
    public void DocumentActionsRunAfterReload()
    {
        IDocument pDoc = NewDocument();
        IPage pPage = pDoc.Pages.GetItem(pDoc.Pages.Add(99, 99));
        foreach (string sName in new[] { "a", "b" })
        {
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add(sName, PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = sName;
        }
        IActions pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
        // The reset targets the second form field, "b", and the hide targets a new link
        // annotation.
        Add<IActionResetForm>(pActions, Act.PDF_ACTION_RESETFORM).GetList().Attach(pDoc.FormFields.GetItem(1));
        Add<IActionHide>(pActions, Act.PDF_ACTION_HIDE).GetList().Attach((IAnnotation)pPage.Links.GetItem(pPage.Links.Add()));
        var pState = Add<IActionSetLayerGroupState>(pActions, Act.PDF_ACTION_SETOCGSTATE);
        // The URI action is added with no address; after reload its Execute gives False, the last
        // of the four results.
        pActions.Add(Act.PDF_ACTION_URI);
        ILayerGroup pOn = pDoc.LayerGroups.GetItem(pDoc.LayerGroups.Add("On", true)), pOff = pDoc.LayerGroups.GetItem(pDoc.LayerGroups.Add("Off", false));
        pState.GetToggleList().Attach(pOn);
        pState.GetToggleList().Attach(pOff);
        // Attaching and then detaching Off from the on list leaves it only in the toggle list, as
        // the next assertion checks.
        pState.GetOnList().Attach(pOff);
        pState.GetOnList().Detach(pOff);
        Assert.Equal((true, false), (pState.GetToggleList().InList(pOff), pState.GetOnList().InList(pOff)));
        pDoc = Reload(pDoc);
        pPage = pDoc.Pages.GetItem(0);
        pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
        // Running the actions clears field b, sets annotation flag bit 2 on the link and toggles
        // both groups, so On turns hidden and Off visible.
        Assert.Equal(("TrueTrueTrueFalse", "a", 2ul, false, true), (string.Concat(Enumerable.Range(0, 4).Select(i => pActions.GetItem((ulong)i).Execute())), ((ITextInfo)pPage.Controls.GetItem(0)).Value + ((ITextInfo)pPage.Controls.GetItem(1)).Value, ((IAnnotation)pPage.Links.GetItem(0)).Flags & 2, pDoc.LayerGroups.GetItem(0).Visible, pDoc.LayerGroups.GetItem(1).Visible));
    }

    [Fact]
    public void ForeignNamesFileSpecsAndSingleTargetsAreRead()
    {
        // The hand-built PDF puts its named destination under a Kids node of the name tree, gives
        // the hide a single reference rather than an array as its target, and uses /UF and /F in
        // its file specs.
        IDocument pDoc = LoadPdf("<</Type/Catalog/Pages 2 0 R/Names<</Dests<</Kids[5 0 R]>>>>/Outlines 6 0 R/OpenAction<</S/Hide/T 8 0 R/Next<</S/ImportData/F<</UF(d.fdf)>>>>>>>>", "<</Type/Pages/Kids[3 0 R 4 0 R]/Count 2>>", "<</Type/Page/Parent 2 0 R/MediaBox[0 0 9 9]/Annots[8 0 R]>>", "<</Type/Page/Parent 2 0 R/MediaBox[0 0 9 9]>>", "<</Names[(sec2)[4 0 R/Fit]]>>", "<</First 7 0 R/Last 7 0 R/Count 1>>", "<</Title(S)/Parent 6 0 R/Dest(sec2)>>", "<</Type/Annot/Subtype/Link/Rect[0 0 9 9]/A<</S/GoToR/F<</F(o.pdf)>>/D[0/Fit]>>>>");
        IActions pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
        IAnnotation pLink = (IAnnotation)pDoc.Pages.GetItem(0).Links.GetItem(0);
        IActionHide pHide = (IActionHide)pActions.GetItem(0);
        // The bookmark's "sec2" resolves through object 5 to the second page, index 1.
        Assert.Equal((1ul, "o.pdf", "d.fdf", true, true), (pDoc.Bookmarks.GetItem(0).Destination.LocDest.iPage, ((ILink)pLink).Destination.ExtDest, ((IActionImportData)pActions.GetItem(1)).FilePath, pHide.GetList().InList(pLink), pHide.Execute()));
        pDoc = Reload(pDoc);
        pLink = (IAnnotation)pDoc.Pages.GetItem(0).Links.GetItem(0);
        // Executing the hide before the reload set flag bit 2, which the save keeps along with the
        // hide target.
        Assert.Equal((2ul, true), (pLink.Flags & 2, ((IActionHide)pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN).GetItem(0)).GetList().InList(pLink)));
    }
}
