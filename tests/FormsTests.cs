using System;
using System.IO;
using System.Text;
using Xunit;

namespace SX_PDF_LIB_NET.Tests
{
    public class FormsTests : Library
    {
        private const string Text = "Grüße (1)";

        // A page with a text field, a check box and a combo box of three items.
        private static IDocument Form()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(612, 792);
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            pControls.Add("name", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT);
            pControls.Add("agree", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX);
            IChoiceInfo pColor = (IChoiceInfo)pControls.GetItem(pControls.Add("color", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX));
            pColor.Add("Red", "r");
            pColor.Add("Green", "g");
            pColor.Add("Blue", "b");
            return pDoc;
        }

        private static void Fill(IDocument pDoc)
        {
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            ((ITextInfo)pControls.GetItem(0)).Value = Text;
            ((IButtonInfo)pControls.GetItem(1)).Checked = true;
            ((IChoiceInfo)pControls.GetItem(2)).SelectedItem = 1;
        }

        private static string Values(IDocument pDoc)
        {
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            return ((ITextInfo)pControls.GetItem(0)).Value + "|" + ((IButtonInfo)pControls.GetItem(1)).Checked + "|" + (long)((IChoiceInfo)pControls.GetItem(2)).SelectedItem;
        }

        [Fact]
        public void FieldsAreAddedFilledSavedAndReloaded()
        {
            IDocument pDoc = Form();
            Fill(pDoc);
            IDocument pCopy = Reload(pDoc);
            Assert.Equal(Text + "|True|1", Values(pCopy));
            Assert.Equal(3UL, pCopy.FormFields.Count);
            Assert.Equal("color", pCopy.FormFields.GetItem(2).Name);
            Assert.Equal("Green", ((IChoiceInfo)pCopy.FormFields.GetItem(2).Controls.GetItem(0)).GetItemTitle(1));
        }

        [Fact]
        public void ExportFDFThenImportFDFGivesTheSameValues()
        {
            IDocument pDoc = Form();
            IDocument pCopy = Reload(pDoc);
            Fill(pDoc);
            string sPath = TempFile(".fdf");
            pDoc.FormFields.ExportFDF(sPath, 0, null);
            Assert.StartsWith("%FDF-1.2", File.ReadAllText(sPath));
            pCopy.FormFields.ImportFDF(sPath, PDF_FDF_OPTIONS.PDF_FDF_IMPORT_DATA, null);
            Assert.Equal(Values(pDoc), Values(pCopy));
            File.Delete(sPath);
        }

        [Fact]
        public void ExportXFDFAndHTMLNameEveryFieldWithItsValue()
        {
            IDocument pDoc = Form();
            Fill(pDoc);
            foreach (Action<Stream> pExport in new Action<Stream>[] { s => pDoc.FormFields.ExportXFDF(s, 0, null), s => pDoc.FormFields.ExportHTML(s, 0, null) })
            {
                MemoryStream pStream = new MemoryStream();
                pExport(pStream);
                string sText = Encoding.UTF8.GetString(pStream.ToArray());
                Assert.Contains("name=\"name\"", sText);
                Assert.Contains("Grüße (1)", sText);
                Assert.Contains("agree", sText);
                Assert.Contains("Yes", sText);
                Assert.Contains("color", sText);
                Assert.Contains(">g<", sText.Replace("\"g\"", ">g<"));
            }
            Assert.Equal("name=Gr%C3%BC%C3%9Fe%20%281%29&agree=Yes&color=g", pDoc.FormFields.ExportForSubmit(PDF_SUBMIT_OPTIONS.PDF_SUBMIT_DEFAULT));
        }

        [Fact]
        public void ResetClearsTheValues()
        {
            IDocument pDoc = Form();
            Fill(pDoc);
            pDoc.FormFields.Reset();
            Assert.Equal("|False|-1", Values(pDoc));
        }

        private static string Fdf(IDocument pDoc, PDF_FDF_OPTIONS eOptions, IFieldsList pList)
        {
            MemoryStream pStream = new MemoryStream();
            pDoc.FormFields.ExportFDF(pStream, eOptions, pList);
            return Encoding.ASCII.GetString(pStream.ToArray());
        }

        [Fact]
        public void ExportTakesTheListedFieldsAndThoseWithAValue()
        {
            IDocument pDoc = Form();
            ((ITextInfo)pDoc.Pages.GetItem(0).Controls.GetItem(0)).Value = "x";
            Assert.Matches(@"\(name\) /V \(x\) >>\n\]", Fdf(pDoc, 0, null));
            IFieldsList pList = pDoc.FormFields.GetList();
            pList.Attach(pDoc.FormFields.GetItem(1));
            Assert.Matches(@"\[\n<< /T \(agree\) >>\n\]", Fdf(pDoc, PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL, pList));
        }

        [Fact]
        public void ImportAndExportFailOnBadInput()
        {
            IFormFields pForm = Form().FormFields;
            Assert.Equal(PDFExceptionType.PDF_BADFORMAT, Assert.Throws<PDFException>(() => pForm.ImportFDF(new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4")), 0, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_BADPATH, Assert.Throws<PDFException>(() => pForm.ImportFDF(TempFile(".fdf"), 0, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_BADPATH, Assert.Throws<PDFException>(() => pForm.ExportXFDF(TempFile("/x.xfdf"), 0, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_OUTOFRANGE, Assert.Throws<PDFException>(() => pForm.GetItem(3)).Type);
        }

        [Fact]
        public void RadioButtonsOfOneNameShareOneFieldAndOneState()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(612, 792);
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            IButtonInfo pFirst = (IButtonInfo)pControls.GetItem(pControls.Add("r", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON));
            pFirst.Checked = true;
            IButtonInfo pSecond = (IButtonInfo)pControls.GetItem(pControls.Add("r", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON));
            Assert.Equal(2UL, pDoc.FormFields.GetItem(0).Controls.Count);
            pSecond.Checked = true;
            Assert.False(((IButtonInfo)pControls.GetItem(0)).Checked);
            pControls.Remove(1);
            Assert.Equal(1UL, pDoc.FormFields.Count);
            pControls.Remove(0);
            Assert.Equal(0UL, pDoc.FormFields.Count);
        }

        [Fact]
        public void ChoiceSelectionFollowsItsItem()
        {
            IChoiceInfo pColor = (IChoiceInfo)Form().Pages.GetItem(0).Controls.GetItem(2);
            pColor.SelectedItem = 2;
            pColor.Move(2, 0);
            Assert.Equal("Blue|0", pColor.GetItemTitle(0) + "|" + pColor.SelectedItem);
            pColor.Remove(0);
            Assert.False(pColor.GetItemSelState(0) || pColor.GetItemSelState(1));
        }

        private sealed class Signature : ISignature
        {
            internal string Asked = "";

            public bool SignatureConfirmation(IFormControl pControl)
            {
                Asked += pControl.FieldName + ":" + pControl.Type + ";";
                return true;
            }
        }

        [Fact]
        public void EachSignatureFieldIsConfirmedOnceAtSave()
        {
            IDocument pDoc = Form();
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            pControls.Add("sig1", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE);
            ISignatureInfo pSig = (ISignatureInfo)pControls.GetItem(pControls.Add("sig2", PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE));
            pSig.Reason = "approval";
            Signature pSign = new Signature();
            MemoryStream pStream = new MemoryStream();
            pDoc.Save(pStream, null, pSign);
            Assert.Equal("sig1:PDF_CONTROL_TYPE_SIGNATURE;sig2:PDF_CONTROL_TYPE_SIGNATURE;", pSign.Asked);
            Assert.Equal(PDF_SIGN_STATUS.PDF_SIGN_STATUS_UNSIGNED, pSig.Status);
            IDocument pCopy = NewDocument();
            pCopy.Load(new MemoryStream(pStream.ToArray()), null, null, null);
            Assert.Equal("approval", ((ISignatureInfo)pCopy.Pages.GetItem(0).Controls.GetItem(4)).Reason);
        }
    }
}
