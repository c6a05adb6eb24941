using System;
using System.IO;
using System.Text;
using Xunit;
using static SX_PDF_LIB_NET.PDF_CONTROL_TYPE;

namespace SX_PDF_LIB_NET.Tests
{
    public class FormsTests : Library
    {
        // A text field, a check box and a three-item combo box.
        private static IDocument Form(bool bFill = true)
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(612, 792);
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            pControls.Add("name", PDF_CONTROL_TYPE_EDIT);
            pControls.Add("agree", PDF_CONTROL_TYPE_CHECKBOX);
            IChoiceInfo pColor = (IChoiceInfo)pControls.GetItem(pControls.Add("color", PDF_CONTROL_TYPE_COMBOBOX));
            pColor.Add("Red", "R");
            pColor.Add("Green", "G");
            pColor.Add("Blue", "B");
            if (bFill)
            {
                ((ITextInfo)pControls.GetItem(0)).Value = "Grüße (1)";
                ((IButtonInfo)pControls.GetItem(1)).Checked = true;
                pColor.SetItemSelState(1, true);
            }
            return pDoc;
        }

        private static string Values(IDocument pDoc)
        {
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            return ((ITextInfo)pControls.GetItem(0)).Value + "|" + ((IButtonInfo)pControls.GetItem(1)).Checked + "|" + (long)((IChoiceInfo)pControls.GetItem(2)).SelectedItem;
        }

        private static string Export(Action<Stream, PDF_FDF_OPTIONS, IFieldsList> pExport, PDF_FDF_OPTIONS eOptions = 0, IFieldsList pList = null)
        {
            MemoryStream pStream = new MemoryStream();
            pExport(pStream, eOptions, pList);
            return Encoding.UTF8.GetString(pStream.ToArray());
        }

        [Fact]
        public void FieldsAreSavedReloadedAndReset()
        {
            IDocument pCopy = Reload(Form());
            Assert.Equal("Grüße (1)|True|1", Values(pCopy));
            pCopy.FormFields.Reset();
            Assert.Equal("|False|-1", Values(pCopy));
        }

        [Fact]
        public void ImportFDFTakesExportedValuesAndRejectsOtherData()
        {
            IDocument pDoc = Form();
            IDocument pCopy = Reload(Form(false));
            string sPath = TempFile(".fdf");
            pDoc.FormFields.ExportFDF(sPath, 0, null);
            pCopy.FormFields.ImportFDF(sPath, 0, null);
            Assert.Equal(Values(pDoc), Values(pCopy));
            File.Delete(sPath);
            Assert.Equal(PDFExceptionType.PDF_BADFORMAT, Assert.Throws<PDFException>(() => pCopy.FormFields.ImportFDF(new MemoryStream(new byte[8]), 0, null)).Type);
        }

        [Fact]
        public void ExportXFDFAndHTMLNameEveryFieldWithItsValue()
        {
            IFormFields pForm = Form().FormFields;
            foreach (string sData in new[] { Export(pForm.ExportXFDF), Export(pForm.ExportHTML) })
            {
                Assert.Matches("\"name\".*Grüße \\(1\\).*\n.*\"agree\".*Yes.*\n.*\"color\".*\"?G\\b", sData);
            }
            Assert.Equal("name=Gr%C3%BC%C3%9Fe%20%281%29&agree=Yes&color=G", pForm.ExportForSubmit(PDF_SUBMIT_OPTIONS.PDF_SUBMIT_DEFAULT));
        }

        [Fact]
        public void ExportTakesTheListedFieldsAndThoseWithAValue()
        {
            IDocument pDoc = Form(false);
            ((ITextInfo)pDoc.Pages.GetItem(0).Controls.GetItem(0)).Value = "x";
            Assert.Equal("name=x", pDoc.FormFields.ExportForSubmit(0));
            IFieldsList pList = pDoc.FormFields.GetList();
            pList.Attach(pDoc.FormFields.GetItem(1));
            Assert.Contains("<fields>\n<field name=\"agree\"><value></value></field>\n</", Export(pDoc.FormFields.ExportXFDF, PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL, pList));
        }

        private sealed class Signature : ISignature
        {
            internal string Asked = "";

            public bool SignatureConfirmation(IFormControl pControl)
            {
                Asked += pControl.FieldName + ";";
                return true;
            }
        }

        [Fact]
        public void EachSignatureFieldIsAskedOnceAtSave()
        {
            IDocument pDoc = Form();
            pDoc.Pages.GetItem(0).Controls.Add("sig1", PDF_CONTROL_TYPE_SIGNATURE);
            pDoc.Pages.GetItem(0).Controls.Add("sig2", PDF_CONTROL_TYPE_SIGNATURE);
            Signature pSign = new Signature();
            pDoc.Save(new MemoryStream(), null, pSign);
            Assert.Equal("sig1;sig2;", pSign.Asked);
        }
    }
}
