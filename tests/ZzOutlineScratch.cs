using System.IO;
using System.Text;
using Xunit;
using Xunit.Abstractions;
namespace SX_PDF_LIB_NET.Tests
{
    public class ZzOutlineScratch : Library
    {
        private readonly ITestOutputHelper o;
        public ZzOutlineScratch(ITestOutputHelper p) { o = p; }
        [Fact]
        public void Scratch()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(300, 300);
            IPage pPage = pDoc.Pages.GetItem(0);
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add("na(me", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = "Ännä";
            ((ITextInfo)pPage.Controls.GetItem(pPage.Controls.Add("city", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT))).Value = "Rome";
            IActions pA = pDoc.GetActions(PDF_EVENT_TYPE.PDF_EVENT_DOC_BEFORESAVE);
            var pSubmit = (IActionSubmitForm)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_SUBMITFORM));
            MemoryStream m = new MemoryStream(); pSubmit.Export(m); string sFdf = Encoding.UTF8.GetString(m.ToArray()); o.WriteLine(sFdf);
            pSubmit.SubmitFormat = PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_XFDF; m = new MemoryStream(); pSubmit.Export(m); o.WriteLine(Encoding.UTF8.GetString(m.ToArray()));
            pSubmit.SubmitFormat = PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_PDF; m = new MemoryStream(); pSubmit.Export(m); o.WriteLine(m.Length.ToString() + " " + pSubmit.SubmitFormat + " " + pSubmit.SumbitMethod);
            var pImport = (IActionImportData)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_IMPORTDATA));
            pImport.SetData(new MemoryStream(Encoding.UTF8.GetBytes(sFdf)));
            ((ITextInfo)pPage.Controls.GetItem(0)).Value = "x"; ((ITextInfo)pPage.Controls.GetItem(1)).Value = "y";
            o.WriteLine(pImport.Execute() + " " + ((ITextInfo)pPage.Controls.GetItem(0)).Value + " " + ((ITextInfo)pPage.Controls.GetItem(1)).Value);
            var pT = (IActionTrans)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_TRANSITION)); pT.TransitionStyle = 3; pT.TransitionDimension = 1; pT.TransitionDuration = 2.5;
            var pM = (IActionMovie)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_MOVIE)); o.WriteLine(pM.Operation.ToString()); pM.Operation = PDF_MOVIE_OPERATION.PDF_MOVIE_OPERATION_PAUSE;
            var pS = (IActionSound)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_SOUND)); o.WriteLine(pS.Volume.ToString()); pS.SetData(new MemoryStream(new byte[] {1,2,3})); pS.Repeat = true;
            var pE = (IActionGotoE)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_GOTOEMBEDDED)); pE.FileName = "emb.pdf"; pE.Destination = new PDF_LinkDestPage { iPage = 3, eMode = PDF_DEST_DISPLAY_MODE.PDF_DEST_DISPLAY_MODE_FITR, dLeft = 1, dBottom = 2, dRight = 3, dTop = 4 };
            var pL = (IActionLaunch)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_LAUNCH)); pL.FilePath = "a.exe"; pL.Params = "-x"; pL.NewWindow = true;
            var pN = (IActionNamed)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_NAMED)); pN.Name = "NextPage";
            var pG = (IActionGoto)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_GOTO)); pG.Destination = new PDF_LinkDestPage { iPage = 0, eMode = PDF_DEST_DISPLAY_MODE.PDF_DEST_DISPLAY_MODE_FITBH, dTop = 5 };
            var pH = (IActionHide)pA.GetItem(pA.Add(PDF_ACTION_TYPE.PDF_ACTION_HIDE)); o.WriteLine("hide " + pH.Hide);
            pA.Add(PDF_ACTION_TYPE.PDF_ACTION_THREAD); 
            IDocument pC = Reload(pDoc);
            IActions pB = pC.GetActions(PDF_EVENT_TYPE.PDF_EVENT_DOC_BEFORESAVE);
            for (ulong i = 0; i < pB.Count; i++) o.WriteLine(i + " " + pB.GetItem(i).GetType().Name + " " + pB.GetItem(i).Type);
            pT = (IActionTrans)pB.GetItem(3); o.WriteLine(pT.TransitionStyle + " " + pT.TransitionDimension + " " + pT.TransitionDuration);
            pS = (IActionSound)pB.GetItem(5); m = new MemoryStream(); pS.GetData(m); o.WriteLine(m.Length + " " + pS.Repeat);
            pE = (IActionGotoE)pB.GetItem(6); o.WriteLine(pE.FileName + " " + pE.Destination.iPage + " " + pE.Destination.eMode + " " + pE.Destination.dBottom + " " + pE.Destination.dTop);
            pL = (IActionLaunch)pB.GetItem(7); o.WriteLine(pL.FilePath + " " + pL.Params + " " + pL.NewWindow);
            o.WriteLine(((IActionNamed)pB.GetItem(8)).Name + " " + ((IActionGoto)pB.GetItem(9)).Destination.eMode + " " + ((IActionMovie)pB.GetItem(4)).Operation);
            File.WriteAllBytes("/tmp/outline3.pdf", Bytes(pC));
        }
    }
}
