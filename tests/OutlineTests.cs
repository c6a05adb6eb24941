using System.IO;
using System.Linq;
using UglyToad.PdfPig.Outline;
using Xunit;
using Mode = SX_PDF_LIB_NET.PDF_DEST_DISPLAY_MODE;
using Ev = SX_PDF_LIB_NET.PDF_EVENT_TYPE;
using Act = SX_PDF_LIB_NET.PDF_ACTION_TYPE;

namespace SX_PDF_LIB_NET.Tests
{
    public class OutlineTests : Library
    {
        private static IDocument Load(byte[] data)
        {
            IDocument pDoc = NewDocument();
            pDoc.Load(new MemoryStream(data), null, null, null);
            return pDoc;
        }

        private static IDocument TwoPages()
        {
            var pPdf = new PdfSharp.Pdf.PdfDocument();
            pPdf.AddPage();
            pPdf.AddPage();
            MemoryStream pData = new MemoryStream();
            pPdf.Save(pData, false);
            return Load(pData.ToArray());
        }

        private static IBookmark Add(IBookmarks pList, string sTitle, ulong iPage = 0, Mode eMode = Mode.PDF_DEST_DISPLAY_MODE_FITP)
        {
            IBookmark pBM = pList.GetItem(pList.Add());
            pBM.Title = sTitle;
            pBM.Destination.LocDest = new PDF_LinkDestPage { iPage = iPage, eMode = eMode, dLeft = 10, dTop = 700, dZoom = 2 };
            return pBM;
        }

        private static T Add<T>(IActions pActions, Act eType)
        {
            return (T)pActions.GetItem(pActions.Add(eType));
        }

        private static Bookmarks PigBookmarks(byte[] data)
        {
            using (UglyToad.PdfPig.PdfDocument pPig = UglyToad.PdfPig.PdfDocument.Open(data))
            {
                pPig.TryGetBookmarks(out Bookmarks pMarks);
                return pMarks;
            }
        }

        [Fact]
        public void BookmarkTreeSurvivesSaveAndLoadInOrder()
        {
            IDocument pDoc = TwoPages();
            IBookmark pA = Add(pDoc.Bookmarks, "A", 0, Mode.PDF_DEST_DISPLAY_MODE_XYZ);
            Add(pDoc.Bookmarks, "B", 1, Mode.PDF_DEST_DISPLAY_MODE_FITH);
            Add(pA.Childs, "A1", 1);
            byte[] data = Bytes(pDoc);

            IBookmarks pRoot = Load(data).Bookmarks;
            PDF_LinkDestPage sA = pRoot.GetItem(0).Destination.LocDest, sB = pRoot.GetItem(1).Destination.LocDest;
            Assert.Equal(new[] { "A", "B", "A1" }, new[] { pRoot.GetItem(0).Title, pRoot.GetItem(1).Title, pRoot.GetItem(0).Childs.GetItem(0).Title });
            Assert.Equal((0ul, Mode.PDF_DEST_DISPLAY_MODE_XYZ, 10.0, 700.0, 2.0), (sA.iPage, sA.eMode, sA.dLeft, sA.dTop, sA.dZoom));
            Assert.Equal((1ul, Mode.PDF_DEST_DISPLAY_MODE_FITH, 0.0), (sB.iPage, sB.eMode, sB.dLeft));
            Assert.Equal("A1:2", PigBookmarks(data).Roots[0].Children.Cast<DocumentBookmarkNode>().Select(n => n.Title + ":" + n.PageNumber).Single());
        }

        [Fact]
        public void BookmarksMoveInsertRemoveByIndex()
        {
            IBookmarks pRoot = TwoPages().Bookmarks;
            IBookmark pA = Add(pRoot, "A"), pB = Add(pRoot, "B"), pC = Add(pRoot, "C");
            Assert.Equal(2ul, pRoot.Move(0, 3));
            Assert.Equal("BCA", string.Concat(Enumerable.Range(0, 3).Select(i => pRoot.GetItem((ulong)i).Title)));
            Assert.Equal(0ul, pRoot.Move(2, 0));
            pRoot.Insert(1);
            Assert.Equal(("", 3ul), (pRoot.GetItem(1).Title, pRoot.IndexOf(pC)));
            pRoot.Remove(1);
            Assert.Equal(2ul, pRoot.IndexOf(pC));
            Assert.Equal(ulong.MaxValue, pA.Childs.IndexOf(pB));
            foreach (System.Action pBad in new System.Action[] { () => pRoot.GetItem(3), () => pRoot.Move(0, 4), () => pRoot.Insert(4) })
            {
                Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(pBad).Type);
            }
            Assert.Equal(PDFExceptionType.PDF_INVALIDUSE, Assert.Throws<PDFException>(() => pA.GetActions((Ev)3)).Type);
        }

        [Fact]
        public void DestinationTurnsRemoteAndBackBesideOtherActions()
        {
            IDocument pDoc = TwoPages();
            IBookmark pBM = Add(pDoc.Bookmarks, "B", 1);
            IActions pActions = pBM.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP);
            Add<IActionJS>(pActions, Act.PDF_ACTION_JAVASCRIPT).Script = "app.beep();";
            Assert.Equal((2ul, Act.PDF_ACTION_GOTO, 1ul), (pActions.Count, pActions.GetItem(0).Type, pBM.Destination.LocDest.iPage));
            pBM.Destination.ExtLink = true;
            pBM.Destination.ExtDest = "other.pdf";
            byte[] data = Bytes(pDoc);

            Assert.Equal("other.pdf", ((ExternalBookmarkNode)PigBookmarks(data).Roots[0]).FileName);
            ILinkDest pDest = Load(data).Bookmarks.GetItem(0).Destination;
            Assert.Equal((true, "other.pdf", 1ul), (pDest.ExtLink, pDest.ExtDest, pDest.LocDest.iPage));
            pDest.ExtLink = false;
            pActions = pDest.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP);
            Assert.Equal((false, 1ul, (string)null), (pDest.ExtLink, pDest.LocDest.iPage, pDest.ExtDest));
            Assert.Equal("app.beep();", ((IActionJS)pActions.GetItem(1)).Script);
            pActions.Remove(0);
            Assert.Equal((1ul, Act.PDF_ACTION_JAVASCRIPT), (pActions.Count, pActions.GetItem(0).Type));
        }

        [Fact]
        public void UriOnLinkAndResetFormOnDocumentKeepTheirValuesAndRun()
        {
            IDocument pDoc = TwoPages();
            IPage pPage = pDoc.Pages.GetItem(0);
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add("name", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = "Ann";
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add("city", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = "Rome";
            IActionURI pURI = Add<IActionURI>(pPage.Links.GetItem(pPage.Links.Add()).Destination.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP), Act.PDF_ACTION_URI);
            pURI.URI = "http://example.com/a";
            Assert.False(pURI.Execute());
            IActions pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
            Add<IActionResetForm>(pActions, Act.PDF_ACTION_RESETFORM).GetList().Attach(pDoc.FormFields.GetItem(1));
            Add<IActionSubmitForm>(pActions, Act.PDF_ACTION_SUBMITFORM).SubmitFormat = PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_HTMLFORM;

            IDocument pCopy = Reload(pDoc);
            pPage = pCopy.Pages.GetItem(0);
            pActions = pPage.Links.GetItem(0).Destination.GetActions(Ev.PDF_EVENT_ANT_MOUSEUP);
            pURI = (IActionURI)pActions.GetItem(pActions.Count - 1);
            Assert.Equal("http://example.com/a", pURI.URI);
            pActions = pCopy.GetActions(Ev.PDF_EVENT_DOC_OPEN);
            MemoryStream pData = new MemoryStream();
            ((IActionSubmitForm)pActions.GetItem(1)).Export(pData);
            Assert.Equal("name=Ann&city=Rome", System.Text.Encoding.UTF8.GetString(pData.ToArray()));
            Assert.True(pActions.GetItem(0).Execute());
            Assert.Equal(("Ann", ""), (((ITextInfo)pPage.Controls.GetItem(0)).Value, ((ITextInfo)pPage.Controls.GetItem(1)).Value ?? ""));
        }

        [Fact]
        public void HideAndLayerStateActionsExecuteOnTheirLists()
        {
            IDocument pDoc = TwoPages();
            ILinks pLinks = pDoc.Pages.GetItem(0).Links;
            IAnnotation pLink = (IAnnotation)pLinks.GetItem(pLinks.Add());
            IActions pActions = pDoc.GetActions(Ev.PDF_EVENT_DOC_OPEN);
            Add<IActionHide>(pActions, Act.PDF_ACTION_HIDE).GetList().Attach(pLink);
            IActionSetLayerGroupState pState = Add<IActionSetLayerGroupState>(pActions, Act.PDF_ACTION_SETOCGSTATE);
            ILayerGroups pGroups = pDoc.LayerGroups;
            ILayerGroup pOn = pGroups.GetItem(pGroups.Add("On", true)), pOff = pGroups.GetItem(pGroups.Add("Off", false));
            pState.GetToggleList().Attach(pOn);
            pState.GetToggleList().Attach(pOff);
            pState.GetOnList().Attach(pOff);
            pState.GetOnList().Detach(pOff);
            Assert.Equal((true, false), (pState.GetToggleList().InList(pOff), pState.GetOnList().InList(pOff)));
            Assert.True(pActions.GetItem(0).Execute() && pState.Execute());
            Assert.Equal((2ul, false, true), (pLink.Flags & 2, pOn.Visible, pOff.Visible));
        }
    }
}
