/*
 * Tests AcroForm fields. Form builds a one-page document with a text field, a checkbox and a
 * two-item combo box, optionally filled, and Values reads the three back as one string. The tests
 * cover signing through the ISignature callback on save, FDF export and import between two such
 * documents, Reset, and the XFDF, HTML and submit-string exports.
 */
using System;
using System.IO;
using Xunit;
using static SX_PDF_LIB_NET.PDF_CONTROL_TYPE;

namespace SX_PDF_LIB_NET.Tests
{
    public class FormsTests : Library
    {
        /// <summary>
        /// Fields are created in the order name, agree, color, so indexes 0 to 2 in Values and the
        /// tests rely on that order; bFill false leaves them unset.
        /// </summary>
        private static IDocument Form(bool bFill = true)
        {
            IDocument pDoc = NewDocument();
            IControls pControls = pDoc.Pages.GetItem(pDoc.Pages.Add(612, 792)).Controls;
            pControls.Add("name", PDF_CONTROL_TYPE_EDIT);
            pControls.Add("agree", PDF_CONTROL_TYPE_CHECKBOX);
            IChoiceInfo pColor = (IChoiceInfo)pControls.GetItem(pControls.Add("color", PDF_CONTROL_TYPE_COMBOBOX));
            pColor.Add("Red", "R");
            pColor.Add("Green", "G");
            if (bFill)
            {
                ((ITextInfo)pControls.GetItem(0)).Value = "Grüße (1)";
                ((IButtonInfo)pControls.GetItem(1)).Checked = true;
                // Selects item 1, display text "Green" with export value "G".
                pColor.SetItemSelState(1, true);
            }
            return pDoc;
        }

        private static string Values(IDocument pDoc)
        {
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            // The cast to long makes the no-selection value print as -1, as the reset check
            // expects.
            return ((ITextInfo)pControls.GetItem(0)).Value + "|" + ((IButtonInfo)pControls.GetItem(1)).Checked + "|" + (long)((IChoiceInfo)pControls.GetItem(2)).SelectedItem;
        }

        /// <summary>
        /// Turns any export method with the (Stream, options, list) signature into a UTF-8 string;
        /// the defaults export with no options and no list.
        /// </summary>
        private static string Export(Action<Stream, PDF_FDF_OPTIONS, IFieldsList> pExport, PDF_FDF_OPTIONS eOptions = 0, IFieldsList pList = null)
        {
            MemoryStream pStream = new MemoryStream();
            pExport(pStream, eOptions, pList);
            return System.Text.Encoding.UTF8.GetString(pStream.ToArray());
        }

        [Fact]
        public void FieldsAreSignedSavedImportedAndReset()
        {
            IDocument pDoc = Form();
            IControls pControls = pDoc.Pages.GetItem(0).Controls;
            ((IAnnotation)pControls.GetItem(pControls.Add("sig1", PDF_CONTROL_TYPE_SIGNATURE))).RectArea = new PDF_Rect { dLeft = 1, dRight = 2, dTop = 3 };
            ((IAnnotation)pControls.GetItem(pControls.Add("sig2", PDF_CONTROL_TYPE_SIGNATURE))).RectArea = new PDF_Rect { dLeft = 4, dRight = 5, dTop = 6 };
            ((IAnnotation)pControls.GetItem(2)).RectArea = new PDF_Rect { dLeft = 300, dRight = 400, dTop = 20 };
            pDoc.FormFields.Refresh();
            Signature pSign = new Signature();
            string sPath = TempFile(".pdf");
            // The callback runs once per signature field, in order, and records each rectangle's
            // right edge, giving "sig1 2;sig2 5;".
            pDoc.Save(sPath, null, pSign);
            Assert.Equal("sig1 2;sig2 5;", pSign.Asked);
            // The combo box's selected text must be visible in the rendered page text, which
            // relies on the Refresh and the rectangle set above.
            System.Diagnostics.Process.Start("pdftotext", sPath + " " + sPath + ".txt").WaitForExit();
            Assert.Contains("Green", File.ReadAllText(sPath + ".txt"));
            pDoc = Reload(pDoc);
            IDocument pCopy = Form(false);
            sPath = TempFile(".fdf");
            pDoc.FormFields.ExportFDF(sPath, 0, null);
            pCopy.FormFields.ImportFDF(sPath, 0, null);
            // The values exported from the filled document arrive intact in the unfilled copy; the
            // 1 is the selected index of "Green".
            Assert.Equal("Grüße (1)|True|1", Values(pCopy));
            pCopy.FormFields.Reset();
            Assert.Equal("|False|-1", Values(pCopy));
            // Eight zero bytes are not FDF.
            Assert.Equal(PDFExceptionType.PDF_BADFORMAT, Assert.Throws<PDFException>(() => pCopy.FormFields.ImportFDF(new MemoryStream(new byte[8]), 0, null)).Type);
        }

        [Fact]
        public void ExportTakesListedFieldsOrThoseWithValues()
        {
            IFormFields pForm = Form().FormFields;
            foreach (string sData in new[] { Export(pForm.ExportXFDF), Export(pForm.ExportHTML) })
            {
                // Each field appears on its own line in order: the checked box exports "Yes" and
                // the combo box exports its export value "G", not "Green".
                Assert.Matches("name.*Grüße \\(1\\).*\n.*agree.*Yes.*\n.*color.*G\\b", sData);
            }
            // Values are URL-encoded UTF-8: ü becomes %C3%BC, ß becomes %C3%9F, the space becomes
            // %20 and the parentheses become %28 and %29.
            Assert.Equal("name=Gr%C3%BC%C3%9Fe%20%281%29&agree=Yes&color=G", pForm.ExportForSubmit(PDF_SUBMIT_OPTIONS.PDF_SUBMIT_DEFAULT));
            pForm = Form(false).FormFields;
            // An unfilled form gives an empty submit string, because fields without values are
            // left out.
            Assert.Equal("", pForm.ExportForSubmit(0));
            IFieldsList pList = pForm.GetList();
            pList.Attach(pForm.GetItem(1));
            // With EXPORT_ALL and a list holding only "agree", just that field is written, with an
            // empty value.
            Assert.Contains("<fields>\n<field name=\"agree\"><value></value></field>\n</", Export(pForm.ExportXFDF, PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL, pList));
        }

        private sealed class Signature : ISignature
        {
            internal string Asked = "";
            /// <summary>
            /// Returns true for every control, so each signature field is accepted while its name
            /// and right edge are recorded.
            /// </summary>
            public bool SignatureConfirmation(IFormControl pControl)
            {
                Asked += pControl.FieldName + " " + ((IAnnotation)pControl).RectArea.dRight + ";";
                return true;
            }
        }
    }
}
