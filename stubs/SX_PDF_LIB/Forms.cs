// Stand-in for the native engine SX_PDF_LIB: form fields, FDF and signatures.
// The form is the document's /AcroForm; a field is its terminal field dictionary, a control its widget
// annotation (one dictionary with the field when the field has one widget). Appearances are drawn with
// PDFsharp. Signing is a stand-in: the certificate store behind CertContext is Windows', so signature
// fields keep their values and the ISignature callback runs at save, nothing is signed or verified.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        // /FT and /Ff of a new field, by PDF_CONTROL_TYPE.
        private static readonly string[] s_FieldTypes = { "/Btn", "/Btn", "/Btn", "/Tx", "/Ch", "/Ch", "/Sig" };
        private static readonly int[] s_FieldFlags = { 65536, 0, 49152, 0, 0, 131072, 0 };
        private static readonly string[] s_WidgetKeys = { "/Type", "/Subtype", "/Rect", "/P", "/F", "/MK", "/BS", "/AP", "/AS", "/DA", "/Border", "/NM", "/M" };
        private static readonly string[] s_SubFilters = { "/adbe.x509.rsa_sha1", "/adbe.pkcs7.sha1", "/adbe.pkcs7.detached" };
        private static readonly PropertyInfo s_PdfForm = typeof(XForm).GetProperty("PdfForm", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static IFormFields* FormFields(IDocument* pDoc)
        {
            return Ptr<IFormFields>(Obj(pDoc));
        }

        // The terminal fields of a document (pointers of IFieldItem), in the order of the field tree.
        internal static List<IntPtr> Fields(void* pForm)
        {
            return Terminals(Obj<PdfDocument>(pForm)).Select(f => (IntPtr)Ptr<IFieldItem>(f)).ToList();
        }

        // The widgets of a page (IControls) or of a field (IFieldControls).
        internal static List<IntPtr> Controls(void* pOwner)
        {
            object o = Obj(pOwner);
            IEnumerable<PdfDictionary> widgets = o is PdfPage pPage
                ? (Annots(pPage, false)?.Elements.Select(Deref).OfType<PdfDictionary>().Where(a => a.Elements.GetName("/Subtype") == "/Widget") ?? Enumerable.Empty<PdfDictionary>())
                : Widgets((PdfDictionary)o);
            return widgets.Select(w => (IntPtr)Ptr<IFormControl>(w)).ToList();
        }

        internal static IFieldItem* FieldOf(void* pControl)
        {
            return Ptr<IFieldItem>(Field(Obj<PdfDictionary>(pControl)));
        }

        internal static string FieldName(void* pControl)
        {
            return FullName(Field(Obj<PdfDictionary>(pControl)));
        }

        internal static PDF_CONTROL_TYPE ControlType(void* pControl)
        {
            return Type(Obj<PdfDictionary>(pControl));
        }

        // Adds a widget for the field (the field and its parents are made when missing) to the page.
        internal static ulong AddControl(void* pPage, string sFieldName, PDF_CONTROL_TYPE eType)
        {
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            PdfDocument pDoc = pPdfPage.Owner;
            PdfArray pLevel = (PdfArray)Deref(Form(pDoc, true).Elements["/Fields"]);
            string[] parts = sFieldName.Split('.');
            PdfDictionary pParent = null;
            PdfDictionary pWidget = null;
            for (int i = 0; i < parts.Length; i++)
            {
                PdfDictionary pNode = pLevel.Elements.Select(Deref).OfType<PdfDictionary>().FirstOrDefault(f => Text(f.Elements["/T"]) == parts[i]);
                if (pNode == null)
                {
                    pNode = NewIndirect(pDoc);
                    pNode.Elements["/T"] = ToPdf(parts[i]);
                    if (pParent != null)
                    {
                        pNode.Elements["/Parent"] = pParent.Reference;
                    }
                    pLevel.Elements.Add(pNode.Reference);
                    if (i == parts.Length - 1)
                    {
                        pNode.Elements.SetName("/FT", s_FieldTypes[(int)eType]);
                        pNode.Elements.SetInteger("/Ff", s_FieldFlags[(int)eType]);
                        pWidget = pNode;
                    }
                }
                else if (i == parts.Length - 1)
                {
                    pWidget = NewIndirect(pDoc);
                    pWidget.Elements["/Parent"] = pNode.Reference;
                    Kids(pNode).Elements.Add(pWidget.Reference);
                }
                if (pNode.Elements["/Kids"] == null && i < parts.Length - 1)
                {
                    pNode.Elements["/Kids"] = new PdfArray(pDoc);
                }
                pLevel = Deref(pNode.Elements["/Kids"]) as PdfArray;
                pParent = pNode;
            }
            // A new widget goes below the page's others (its caller sets its /Rect).
            double dTop = pPdfPage.MediaBox.Y2 - 40 - 30 * (Controls(pPage).Count % Math.Max(1, (int)(pPdfPage.MediaBox.Height - 60) / 30));
            bool bBox = eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX || eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON;
            pWidget.Elements.SetName("/Type", "/Annot");
            pWidget.Elements.SetName("/Subtype", "/Widget");
            pWidget.Elements["/Rect"] = Array(40, dTop - 20, bBox ? 60 : 240, dTop);
            pWidget.Elements["/P"] = pPdfPage.Reference;
            pWidget.Elements.SetInteger("/F", 4);
            pWidget.Elements["/MK"] = new PdfDictionary(pDoc);
            ((PdfDictionary)pWidget.Elements["/MK"]).Elements["/BC"] = Array(0, 0, 0);
            ((PdfDictionary)pWidget.Elements["/MK"]).Elements["/BG"] = Array(1, 1, 1);
            pWidget.Elements["/DA"] = new PdfString("/Helv 0 Tf 0 g");
            PdfArray pAnnots = Annots(pPdfPage, true);
            pAnnots.Elements.Add(pWidget.Reference);
            Refresh(pWidget, false, eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON ? "Choice" + Widgets(Field(pWidget)).Count : null);
            return (ulong)pAnnots.Elements.Count - 1;
        }

        internal static void RemoveControl(void* pPage, ulong iIndex)
        {
            PdfDictionary pWidget = Obj<PdfDictionary>((void*)At(Controls(pPage), iIndex));
            Unlink(Annots(Obj<PdfPage>(pPage), false), pWidget);
            PdfDictionary pField = Field(pWidget);
            if (pField != pWidget)
            {
                Unlink(Kids(pField), pWidget);
                if (Kids(pField).Elements.Count > 0)
                {
                    return;
                }
            }
            // The field goes, and so do the parents that it leaves empty.
            for (PdfDictionary pNode = pField; pNode != null; pNode = Deref(pNode.Elements["/Parent"]) as PdfDictionary)
            {
                PdfDictionary pUp = Deref(pNode.Elements["/Parent"]) as PdfDictionary;
                PdfArray pLevel = pUp == null ? (PdfArray)Deref(Form(DocumentOf(pNode), true).Elements["/Fields"]) : Kids(pUp);
                Unlink(pLevel, pNode);
                if (pLevel.Elements.Count > 0)
                {
                    break;
                }
            }
        }

        // A field's value: a button's state name, a text, a choice's export value.
        internal static void SetValue(void* pControl, string sValue)
        {
            PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
            Assign(pField, sValue == null ? null : Name(Inherited(pField, "/FT")) == "/Btn" ? new PdfName("/" + sValue) : ToPdf(sValue));
        }

        // The on-state name of a check box or radio button widget: the state of its appearance that is not /Off.
        internal static string OnState(void* pControl)
        {
            PdfDictionary pStates = Deref(Obj<PdfDictionary>(pControl).Elements["/AP"]) is PdfDictionary pAP ? Deref(pAP.Elements["/N"]) as PdfDictionary : null;
            return pStates?.Elements.Keys.FirstOrDefault(k => k != "/Off")?.Substring(1) ?? "Yes";
        }

        internal static void SetOnState(void* pControl, string sName)
        {
            PdfDictionary pWidget = Obj<PdfDictionary>(pControl);
            PdfDictionary pField = Field(pWidget);
            string sOld = OnState(pControl);
            bool bOn = pWidget.Elements.GetName("/AS") == "/" + sOld;
            Refresh(pWidget, false, sName);
            pWidget.Elements.SetName("/AS", bOn ? "/" + sName : "/Off");
            if (Values(pField).Contains(sOld))
            {
                pField.Elements.SetName("/V", "/" + sName);
            }
        }

        internal static void RefreshControl(void* pControl, bool bClearOnly)
        {
            Refresh(Obj<PdfDictionary>(pControl), bClearOnly, null);
        }

        internal static void RefreshFields(void* pForm)
        {
            foreach (PdfDictionary pWidget in Terminals(Obj<PdfDocument>(pForm)).SelectMany(Widgets))
            {
                Refresh(pWidget, false, null);
            }
        }

        internal static PDF_ControlDesign Design(void* pControl)
        {
            PdfDictionary pWidget = Obj<PdfDictionary>(pControl);
            PdfDictionary pBS = Deref(pWidget.Elements["/BS"]) as PdfDictionary;
            PDF_ControlDesign sDesign = new PDF_ControlDesign
            {
                eBorderStyle = (PDF_BORDER_STYLE)Math.Max(0, "SDBIU".IndexOf((Name(pBS?.Elements["/S"]) ?? "/S")[1])),
                dBorderWidth = pBS?.Elements["/W"] == null ? 1 : Number(pBS.Elements["/W"]),
                sBorderColor = Get<PDF_Color>(pControl, "/MK/BC"),
                sBackColor = Get<PDF_Color>(pControl, "/MK/BG"),
            };
            string[] da = DA(pWidget);
            for (int i = 1; i < da.Length; i++)
            {
                int iCount = da[i] == "g" ? 1 : da[i] == "rg" ? 3 : da[i] == "k" ? 4 : 0;
                if (iCount > 0 && i >= iCount)
                {
                    sDesign.sTextColor = (PDF_Color)FromPdf(Array(da.Skip(i - iCount).Take(iCount).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray()), typeof(PDF_Color));
                }
                if (da[i] == "Tf")
                {
                    sDesign.dFontSize = double.Parse(da[i - 1], CultureInfo.InvariantCulture);
                }
            }
            return sDesign;
        }

        internal static void SetDesign(void* pControl, PDF_ControlDesign sDesign)
        {
            PdfDictionary pWidget = Obj<PdfDictionary>(pControl);
            string[] da = DA(pWidget);
            int iTf = System.Array.IndexOf(da, "Tf");
            Set(pControl, "/MK/BC", sDesign.sBorderColor);
            Set(pControl, "/MK/BG", sDesign.sBackColor);
            Set(pControl, "/BS/W", sDesign.dBorderWidth);
            ((PdfDictionary)Deref(pWidget.Elements["/BS"])).Elements.SetName("/S", "/" + "SDBIU"[(int)sDesign.eBorderStyle]);
            PDF_Color c = sDesign.sTextColor;
            string sColor = c.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? FormattableString.Invariant($"{c.dC0} {c.dC1} {c.dC2} {c.dC3} k") : FormattableString.Invariant($"{c.dC0} {c.dC1} {c.dC2} rg");
            pWidget.Elements["/DA"] = new PdfString((iTf >= 2 ? da[iTf - 2] : "/Helv") + FormattableString.Invariant($" {sDesign.dFontSize} Tf ") + sColor);
        }

        // Choice items: /Opt entries, each [export title] or one text for both.
        internal static ulong ChoiceCount(void* pControl)
        {
            return (ulong)Options(Field(Obj<PdfDictionary>(pControl))).Elements.Count;
        }

        internal static string ChoiceItem(void* pControl, ulong iItem, int iPart)
        {
            return Option(At(Options(Field(Obj<PdfDictionary>(pControl))).Elements, iItem))[iPart];
        }

        internal static ulong ChoiceAdd(void* pControl, string sTitle, string sExportValue)
        {
            PdfArray pOptions = Options(Field(Obj<PdfDictionary>(pControl)));
            pOptions.Elements.Add(new PdfArray(DocumentOf(pOptions), ToPdf(sExportValue), ToPdf(sTitle)));
            return (ulong)pOptions.Elements.Count - 1;
        }

        // Removes the item, or moves it before iBefore (the count: to the end); the selection follows.
        internal static void ChoiceMove(void* pControl, ulong iItem, ulong iBefore, bool bRemove)
        {
            PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
            PdfArray pOptions = Options(pField);
            PdfItem pItem = At(pOptions.Elements, iItem);
            if (!bRemove && iBefore > (ulong)pOptions.Elements.Count)
            {
                throw OutOfRange(iBefore);
            }
            pOptions.Elements.RemoveAt((int)iItem);
            if (!bRemove)
            {
                pOptions.Elements.Insert((int)(iBefore > iItem ? iBefore - 1 : iBefore), pItem);
            }
            Assign(pField, Copy(pField.Elements["/V"], DocumentOf(pField)));
        }

        internal static bool ChoiceSelected(void* pControl, ulong iItem)
        {
            return Values(Field(Obj<PdfDictionary>(pControl))).Contains(ChoiceItem(pControl, iItem, 0));
        }

        // The first selected item; ulong.MaxValue (-1) when none is.
        internal static ulong ChoiceSelectedItem(void* pControl)
        {
            PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
            List<string> values = Values(pField);
            return (ulong)Options(pField).Elements.Select(Option).ToList().FindIndex(o => values.Contains(o[0]));
        }

        internal static void ChoiceSelect(void* pControl, ulong iItem, bool bSelected, bool bOnly)
        {
            PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
            string sExport = ChoiceItem(pControl, iItem, 0);
            List<string> values = bOnly && bSelected ? new List<string>() : Values(pField);
            values.Remove(sExport);
            if (bSelected)
            {
                values.Add(sExport);
            }
            Assign(pField, values.Count == 0 ? null : values.Count == 1 ? ToPdf(values[0]) : new PdfArray(DocumentOf(pField), values.Select(ToPdf).ToArray()));
        }

        internal static PDF_SIGN_TYPE SignType(void* pControl)
        {
            return (PDF_SIGN_TYPE)System.Array.IndexOf(s_SubFilters, "/" + Get<string>(FieldOf(pControl), "/V/SubFilter"));
        }

        internal static void SetSignType(void* pControl, PDF_SIGN_TYPE eType)
        {
            PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
            PdfDictionary pSig = Deref(pField.Elements["/V"]) as PdfDictionary;
            if (pSig == null)
            {
                pField.Elements["/V"] = pSig = new PdfDictionary(DocumentOf(pField));
                pSig.Elements.SetName("/Type", "/Sig");
                pSig.Elements.SetName("/Filter", "/Adobe.PPKLite");
            }
            pSig.Elements.Remove("/SubFilter");
            if (eType != PDF_SIGN_TYPE.PDF_SIGN_TYPE_UNDEFINED)
            {
                pSig.Elements.SetName("/SubFilter", s_SubFilters[(int)eType]);
            }
        }

        internal static void ResetFields(void* pForm)
        {
            ResetFields(Obj<PdfDocument>(pForm), null, false);
        }

        internal static void ResetFields(PdfDocument pDoc, PdfArray pFields, bool bExclude)
        {
            foreach (PdfDictionary pField in Terminals(pDoc).Where(f => pFields == null || Listed(pFields, f) != bExclude))
            {
                Assign(pField, Copy(Inherited(pField, "/DV"), pDoc));
            }
        }

        internal static void ImportFDF(void* pForm, CIStreamWrapper* pStream, string sPath, IFieldsList* pList)
        {
            ImportFDFData(Obj<PdfDocument>(pForm), sPath != null ? ReadFile(sPath) : ReadAll(pStream), Obj<PdfArray>(pList));
        }

        internal static void ImportFDFData(PdfDocument pDoc, byte[] data)
        {
            ImportFDFData(pDoc, data, null);
        }

        private static void ImportFDFData(PdfDocument pDoc, byte[] data, PdfArray pList)
        {
            // PDFsharp reads PDF files only: the FDF body gets a PDF header and a cross-reference table.
            string sData = Encoding.GetEncoding(28591).GetString(data);
            int iStart = sData.IndexOf("%FDF-");
            int iTrailer = sData.LastIndexOf("trailer");
            if (iStart < 0 || iTrailer < iStart)
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, "the data is not FDF");
            }
            sData = "%PDF" + sData.Substring(iStart + 4, iTrailer - iStart - 4);
            Dictionary<int, int> offsets = new Dictionary<int, int>();
            foreach (Match m in Regex.Matches(sData, @"(?<!\d)(\d+)\s+\d+\s+obj\b"))
            {
                offsets[int.Parse(m.Groups[1].Value)] = m.Index;
            }
            int iSize = offsets.Keys.DefaultIfEmpty(0).Max() + 1;
            StringBuilder pXref = new StringBuilder("xref\n0 " + iSize + "\n");
            for (int i = 0; i < iSize; i++)
            {
                pXref.Append(offsets.ContainsKey(i) ? offsets[i].ToString("D10") + " 00000 n \n" : "0000000000 65535 f \n");
            }
            string sTrailer = Encoding.GetEncoding(28591).GetString(data, iTrailer, data.Length - iTrailer);
            sTrailer = "trailer\n<< /Size " + iSize + " " + sTrailer.Substring(sTrailer.IndexOf("<<") + 2);
            sTrailer = sTrailer.Substring(0, sTrailer.LastIndexOf(">>") + 2) + "\nstartxref\n" + sData.Length + "\n%%EOF\n";
            PdfDocument pFDF;
            try
            {
                pFDF = PdfReader.Open(new MemoryStream(Encoding.GetEncoding(28591).GetBytes(sData + pXref + sTrailer)), PdfDocumentOpenMode.Import);
            }
            catch (Exception e)
            {
                throw Fail(PDFExceptionType.PDF_BADFORMAT, e.Message);
            }
            Dictionary<string, PdfDictionary> fields = Terminals(pDoc).GroupBy(FullName).ToDictionary(g => g.Key, g => g.First());
            Import(Deref(pFDF.Internals.Catalog.Elements["/FDF"]) is PdfDictionary pFDFDict ? Deref(pFDFDict.Elements["/Fields"]) as PdfArray : null, "", fields, pList);
        }

        private static void Import(PdfArray pLevel, string sPrefix, Dictionary<string, PdfDictionary> fields, PdfArray pList)
        {
            foreach (PdfDictionary pEntry in pLevel?.Elements.Select(Deref).OfType<PdfDictionary>() ?? Enumerable.Empty<PdfDictionary>())
            {
                string sName = sPrefix + Text(pEntry.Elements["/T"]);
                PdfDictionary pField;
                if (pEntry.Elements["/V"] != null && fields.TryGetValue(sName, out pField) && (pList == null || Listed(pList, pField)))
                {
                    Assign(pField, Copy(pEntry.Elements["/V"], DocumentOf(pField)));
                }
                Import(Deref(pEntry.Elements["/Kids"]) as PdfArray, sName + ".", fields, pList);
            }
        }

        // FDF, XFDF, HTML or, for submitting, the URL-encoded form data (HTML form format, the native
        // default) of the fields of the list or all, without the fields that have no value unless
        // PDF_FDF_EXPORT_ALL (PDF_SUBMIT_DEFAULT has that bit) is given.
        internal static string FormData(void* pForm, string sFormat, PDF_FDF_OPTIONS eOptions, IFieldsList* pList)
        {
            PdfArray pFields = Obj<PdfArray>(pList);
            List<PdfDictionary> fields = Terminals(Obj<PdfDocument>(pForm))
                .Where(f => (pFields == null || Listed(pFields, f)) && ((long)Number(Inherited(f, "/Ff")) & 4) == 0 && ((eOptions & PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL) != 0 || Values(f).Count > 0)).ToList();
            Func<string, string> pEsc = System.Security.SecurityElement.Escape;
            StringBuilder s = new StringBuilder();
            foreach (PdfDictionary pField in fields)
            {
                string sName = FullName(pField);
                List<string> values = Values(pField);
                if (sFormat == "FDF")
                {
                    s.Append("<< /T " + Fdf(ToPdf(sName)) + (values.Count > 0 ? " /V " + Fdf(Deref(pField.Elements["/V"])) : "") + " >>\n");
                }
                else if (sFormat == "XFDF")
                {
                    s.Append("<field name=\"" + pEsc(sName) + "\">" + string.Concat(values.Select(v => "<value>" + pEsc(v) + "</value>")) + "</field>\n");
                }
                else if (sFormat == "HTML")
                {
                    s.Append("<p><label>" + pEsc(sName) + "</label>" + string.Concat(values.DefaultIfEmpty("").Select(v => " <input name=\"" + pEsc(sName) + "\" value=\"" + pEsc(v) + "\">")) + "</p>\n");
                }
                else
                {
                    s.Append(string.Concat(values.DefaultIfEmpty("").Select(v => "&" + Uri.EscapeDataString(sName) + "=" + Uri.EscapeDataString(v))));
                }
            }
            switch (sFormat)
            {
                case "FDF":
                    return "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [\n" + s + "] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
                case "XFDF":
                    return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<xfdf xmlns=\"http://ns.adobe.com/xfdf/\" xml:space=\"preserve\">\n<fields>\n" + s + "</fields>\n</xfdf>\n";
                case "HTML":
                    return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>Form</title></head><body><form>\n" + s + "</form></body></html>\n";
            }
            return s.Length > 0 ? s.ToString(1, s.Length - 1) : "";
        }

        internal static void ExportForm(void* pForm, string sFormat, CIStreamWrapper* pStream, string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList* pList)
        {
            byte[] data = Encoding.UTF8.GetBytes(FormData(pForm, sFormat, eOptions, pList));
            if (sPath == null)
            {
                WriteAll(pStream, data);
                return;
            }
            try
            {
                File.WriteAllBytes(sPath, data);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw Fail(PDFExceptionType.PDF_BADPATH, e.Message);
            }
        }

        private static PdfDictionary Form(PdfDocument pDoc, bool bCreate)
        {
            PdfDictionary pForm = Deref(pDoc.Internals.Catalog.Elements["/AcroForm"]) as PdfDictionary;
            if (pForm == null && bCreate)
            {
                pForm = NewIndirect(pDoc);
                pForm.Elements["/Fields"] = new PdfArray(pDoc);
                pForm.Elements["/DA"] = new PdfString("/Helv 0 Tf 0 g");
                PdfDictionary pFont = new PdfDictionary(pDoc);
                pFont.Elements.SetName("/Type", "/Font");
                pFont.Elements.SetName("/Subtype", "/Type1");
                pFont.Elements.SetName("/BaseFont", "/Helvetica");
                pFont.Elements.SetName("/Encoding", "/WinAnsiEncoding");
                PdfDictionary pFonts = new PdfDictionary(pDoc);
                pFonts.Elements["/Helv"] = pFont;
                pForm.Elements["/DR"] = new PdfDictionary(pDoc);
                ((PdfDictionary)pForm.Elements["/DR"]).Elements["/Font"] = pFonts;
                pDoc.Internals.Catalog.Elements["/AcroForm"] = pForm.Reference;
            }
            return pForm;
        }

        private static List<PdfDictionary> Terminals(PdfDocument pDoc)
        {
            List<PdfDictionary> fields = new List<PdfDictionary>();
            Collect(Deref(Form(pDoc, false)?.Elements["/Fields"]) as PdfArray, fields);
            return fields;
        }

        private static void Collect(PdfArray pLevel, List<PdfDictionary> fields)
        {
            foreach (PdfDictionary pField in pLevel?.Elements.Select(Deref).OfType<PdfDictionary>() ?? Enumerable.Empty<PdfDictionary>())
            {
                PdfArray pKids = Deref(pField.Elements["/Kids"]) as PdfArray;
                if (pKids != null && pKids.Elements.Select(Deref).OfType<PdfDictionary>().Any(k => k.Elements.ContainsKey("/T")))
                {
                    Collect(pKids, fields);
                }
                else
                {
                    fields.Add(pField);
                }
            }
        }

        // The field of a widget: the widget itself when merged with its field, else its parent.
        private static PdfDictionary Field(PdfDictionary pWidget)
        {
            return pWidget.Elements.ContainsKey("/T") || !(Deref(pWidget.Elements["/Parent"]) is PdfDictionary pParent) ? pWidget : pParent;
        }

        private static List<PdfDictionary> Widgets(PdfDictionary pField)
        {
            PdfArray pKids = Deref(pField.Elements["/Kids"]) as PdfArray;
            return pKids == null ? new List<PdfDictionary> { pField } : pKids.Elements.Select(Deref).OfType<PdfDictionary>().Where(k => !k.Elements.ContainsKey("/T")).ToList();
        }

        // The /Kids of a field; a field merged with its widget gets that widget as its first kid.
        private static PdfArray Kids(PdfDictionary pField)
        {
            PdfArray pKids = Deref(pField.Elements["/Kids"]) as PdfArray;
            if (pKids == null && pField.Elements.GetName("/Subtype") == "/Widget")
            {
                PdfDictionary pFirst = NewIndirect(DocumentOf(pField));
                foreach (string sKey in s_WidgetKeys.Where(pField.Elements.ContainsKey))
                {
                    pFirst.Elements[sKey] = pField.Elements[sKey];
                    pField.Elements.Remove(sKey);
                }
                pFirst.Elements["/Parent"] = pField.Reference;
                PdfArray pAnnots = Annots(Deref(pFirst.Elements["/P"]) as PdfDictionary, false);
                int iAt = Position(pAnnots, pField);
                if (iAt >= 0)
                {
                    pAnnots.Elements[iAt] = pFirst.Reference;
                }
                pField.Elements["/Kids"] = pKids = new PdfArray(DocumentOf(pField), pFirst.Reference);
            }
            return pKids;
        }

        private static PdfArray Annots(PdfDictionary pPage, bool bCreate)
        {
            PdfArray pAnnots = pPage == null ? null : Deref(pPage.Elements["/Annots"]) as PdfArray;
            if (pAnnots == null && bCreate)
            {
                pPage.Elements["/Annots"] = pAnnots = new PdfArray(DocumentOf(pPage));
            }
            return pAnnots;
        }

        private static int Position(PdfArray pArray, PdfDictionary pItem)
        {
            return pArray == null ? -1 : pArray.Elements.ToList().FindIndex(a => ReferenceEquals(Deref(a), pItem));
        }

        private static void Unlink(PdfArray pArray, PdfDictionary pItem)
        {
            int iAt = Position(pArray, pItem);
            if (iAt >= 0)
            {
                pArray.Elements.RemoveAt(iAt);
            }
        }

        private static PdfItem Inherited(PdfDictionary pDict, string sKey)
        {
            for (; pDict != null; pDict = Deref(pDict.Elements["/Parent"]) as PdfDictionary)
            {
                if (pDict.Elements.ContainsKey(sKey))
                {
                    return Deref(pDict.Elements[sKey]);
                }
            }
            return null;
        }

        private static string Text(PdfItem pItem)
        {
            return (string)FromPdf(pItem, typeof(string));
        }

        private static string Name(PdfItem pItem)
        {
            return (Deref(pItem) as PdfName)?.Value;
        }

        private static string FullName(PdfDictionary pField)
        {
            List<string> parts = new List<string>();
            for (; pField != null; pField = Deref(pField.Elements["/Parent"]) as PdfDictionary)
            {
                if (pField.Elements.ContainsKey("/T"))
                {
                    parts.Insert(0, Text(pField.Elements["/T"]));
                }
            }
            return string.Join(".", parts);
        }

        private static PDF_CONTROL_TYPE Type(PdfDictionary pWidget)
        {
            long iFlags = (long)Number(Inherited(pWidget, "/Ff"));
            switch (Name(Inherited(pWidget, "/FT")))
            {
                case "/Tx":
                    return PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT;
                case "/Ch":
                    return (iFlags & 131072) != 0 ? PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX : PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX;
                case "/Sig":
                    return PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE;
            }
            return (iFlags & 65536) != 0 ? PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_PUSHBUTTON : (iFlags & 32768) != 0 ? PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON : PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX;
        }

        // Whether the list (references to fields, or full names) holds the field or one of its parents.
        private static bool Listed(PdfArray pList, PdfDictionary pField)
        {
            for (; pField != null; pField = Deref(pField.Elements["/Parent"]) as PdfDictionary)
            {
                PdfDictionary pNode = pField;
                if (pList.Elements.Select(Deref).Any(e => ReferenceEquals(e, pNode) || (e is PdfString && Text(e) == FullName(pNode))))
                {
                    return true;
                }
            }
            return false;
        }

        // The texts of a field's value (/V a text, a name or an array of them).
        private static List<string> Values(PdfDictionary pField)
        {
            PdfItem pValue = Deref(pField.Elements["/V"]);
            IEnumerable<PdfItem> items = pValue is PdfArray pArray ? pArray.Elements.Select(Deref) : new[] { pValue };
            return items.Where(i => i is PdfString || i is PdfName).Select(Text).ToList();
        }

        private static PdfArray Options(PdfDictionary pField)
        {
            if (!(Deref(pField.Elements["/Opt"]) is PdfArray pOptions))
            {
                pField.Elements["/Opt"] = pOptions = new PdfArray(DocumentOf(pField));
            }
            return pOptions;
        }

        private static string[] Option(PdfItem pItem)
        {
            PdfArray pPair = Deref(pItem) as PdfArray;
            return pPair == null ? new[] { Text(pItem), Text(pItem) } : new[] { Text(pPair.Elements[0]), Text(pPair.Elements[pPair.Elements.Count - 1]) };
        }

        // A value for this document: arrays are copied, dictionaries (a signature...) are not values.
        private static PdfItem Copy(PdfItem pItem, PdfDocument pDoc)
        {
            pItem = Deref(pItem);
            return pItem is PdfArray pArray ? new PdfArray(pDoc, pArray.Elements.Select(e => Copy(e, pDoc)).ToArray()) : pItem is PdfDictionary ? null : pItem;
        }

        // Sets a field's value (null removes it); a button's widgets show the state of the value, a
        // choice's /I follows; with AutoRefresh the widgets' appearances are drawn again.
        private static void Assign(PdfDictionary pField, PdfItem pValue)
        {
            if (pValue == null)
            {
                pField.Elements.Remove("/V");
            }
            else
            {
                pField.Elements["/V"] = pValue;
            }
            PDF_CONTROL_TYPE eType = Type(pField);
            List<string> values = Values(pField);
            foreach (PdfDictionary pWidget in Widgets(pField).Where(w => eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX || eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON))
            {
                string sOn = OnState(Ptr<IFormControl>(pWidget));
                pWidget.Elements.SetName("/AS", values.Contains(sOn) ? "/" + sOn : "/Off");
            }
            if (Name(Inherited(pField, "/FT")) == "/Ch")
            {
                List<string> exports = Options(pField).Elements.Select(o => Option(o)[0]).ToList();
                PdfItem[] indices = Enumerable.Range(0, exports.Count).Where(i => values.Contains(exports[i])).Select(i => (PdfItem)new PdfInteger(i)).ToArray();
                pField.Elements.Remove("/I");
                if (indices.Length > 0)
                {
                    pField.Elements["/I"] = new PdfArray(DocumentOf(pField), indices);
                }
            }
            object bAuto;
            if (Bag(DocumentOf(pField)).TryGetValue("AutoRefresh", out bAuto) && (bool)bAuto)
            {
                foreach (PdfDictionary pWidget in Widgets(pField))
                {
                    Refresh(pWidget, false, null);
                }
            }
        }

        private static string[] DA(PdfDictionary pWidget)
        {
            return (Text(Inherited(pWidget, "/DA")) ?? Text(Form(DocumentOf(pWidget), false)?.Elements["/DA"]) ?? "/Helv 0 Tf 0 g").Split(new[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Draws the widget's normal appearance (/AP /N; a check box or radio button gets its on and /Off
        // states) from its field's value, or an empty one when bClear.
        private static void Refresh(PdfDictionary pWidget, bool bClear, string sOnState)
        {
            PDF_CONTROL_TYPE eType = Type(pWidget);
            PdfDictionary pAP = new PdfDictionary(DocumentOf(pWidget));
            if (eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX || eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON)
            {
                PdfDictionary pStates = new PdfDictionary(DocumentOf(pWidget));
                pStates.Elements["/" + (sOnState ?? OnState(Ptr<IFormControl>(pWidget)))] = Draw(pWidget, eType, true, bClear).Reference;
                pStates.Elements["/Off"] = Draw(pWidget, eType, false, bClear).Reference;
                pAP.Elements["/N"] = pStates;
                pWidget.Elements["/AS"] = pWidget.Elements["/AS"] ?? new PdfName("/Off");
            }
            else
            {
                pAP.Elements["/N"] = Draw(pWidget, eType, false, bClear).Reference;
            }
            pWidget.Elements["/AP"] = pAP;
        }

        private static PdfDictionary Draw(PdfDictionary pWidget, PDF_CONTROL_TYPE eType, bool bOn, bool bClear)
        {
            PDF_Rect sRect = (PDF_Rect)(FromPdf(pWidget.Elements["/Rect"], typeof(PDF_Rect)) ?? new PDF_Rect());
            double dW = Math.Max(Math.Abs(sRect.dRight - sRect.dLeft), 1);
            double dH = Math.Max(Math.Abs(sRect.dTop - sRect.dBottom), 1);
            XForm pForm = new XForm(DocumentOf(pWidget), new XRect(0, 0, dW, dH));
            using (XGraphics g = XGraphics.FromForm(pForm))
            {
                if (!bClear)
                {
                    Paint(g, pWidget, eType, bOn, dW, dH);
                }
            }
            return (PdfDictionary)s_PdfForm.GetValue(pForm);
        }

        private static XColor ToXColor(PDF_Color c)
        {
            Func<double, int> pByte = d => (int)Math.Round(Math.Min(Math.Max(d, 0), 1) * 255);
            return c.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? XColor.FromCmyk(c.dC0, c.dC1, c.dC2, c.dC3) : XColor.FromArgb(pByte(c.dC0), pByte(c.dC1), pByte(c.dC2));
        }

        private static void Paint(XGraphics g, PdfDictionary pWidget, PDF_CONTROL_TYPE eType, bool bOn, double dW, double dH)
        {
            PdfDictionary pField = Field(pWidget);
            PDF_ControlDesign sDesign = Design(Ptr<IFormControl>(pWidget));
            PdfDictionary pMK = Deref(pWidget.Elements["/MK"]) as PdfDictionary;
            double dB = sDesign.dBorderWidth;
            if (pMK?.Elements["/BG"] != null)
            {
                g.DrawRectangle(new XSolidBrush(ToXColor(sDesign.sBackColor)), 0, 0, dW, dH);
            }
            if (pMK?.Elements["/BC"] != null && dB > 0)
            {
                XPen pPen = new XPen(ToXColor(sDesign.sBorderColor), dB) { DashStyle = sDesign.eBorderStyle == PDF_BORDER_STYLE.PDF_BORDER_STYLE_DASHED ? XDashStyle.Dash : XDashStyle.Solid };
                if (sDesign.eBorderStyle == PDF_BORDER_STYLE.PDF_BORDER_STYLE_UNDERLINE)
                {
                    g.DrawLine(pPen, 0, dH - dB / 2, dW, dH - dB / 2);
                }
                else
                {
                    g.DrawRectangle(pPen, dB / 2, dB / 2, dW - dB, dH - dB);
                }
            }
            XColor sInk = ToXColor(sDesign.sTextColor);
            XBrush pInk = new XSolidBrush(sInk);
            double dSize = sDesign.dFontSize > 0 ? sDesign.dFontSize : eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX ? 10 : Math.Max(Math.Min(12, dH * 0.6), 1);
            XFont pFont = new XFont("DejaVu Sans", dSize, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
            XRect sBox = new XRect(dB + 2, 0, Math.Max(dW - 2 * dB - 4, 1), dH);
            List<string> values = Values(pField);
            List<string[]> options = eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX || eType == PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX ? Options(pField).Elements.Select(Option).ToList() : null;
            string sText = null;
            switch (eType)
            {
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_CHECKBOX:
                    if (bOn)
                    {
                        g.DrawLines(new XPen(sInk, dH / 8), new[] { new XPoint(dW * 0.2, dH * 0.5), new XPoint(dW * 0.42, dH * 0.75), new XPoint(dW * 0.8, dH * 0.25) });
                    }
                    break;
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_RADIOBUTTON:
                    if (bOn)
                    {
                        g.DrawEllipse(pInk, dW * 0.3, dH * 0.3, dW * 0.4, dH * 0.4);
                    }
                    break;
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_PUSHBUTTON:
                    if (!string.IsNullOrEmpty(sText = Text(pMK?.Elements["/CA"])))
                    {
                        g.DrawString(sText, pFont, pInk, sBox, XStringFormats.Center);
                    }
                    return;
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX:
                    for (int i = 0; i < options.Count; i++)
                    {
                        XRect sLine = new XRect(0, dB + i * dSize * 1.2, dW, dSize * 1.2);
                        if (values.Contains(options[i][0]))
                        {
                            g.DrawRectangle(new XSolidBrush(XColor.FromArgb(153, 193, 218)), sLine);
                        }
                        g.DrawString(options[i][1] ?? "", pFont, pInk, new XRect(sBox.X, sLine.Y, sBox.Width, sLine.Height), XStringFormats.CenterLeft);
                    }
                    return;
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX:
                    sText = values.Select(v => options.FirstOrDefault(o => o[0] == v)?[1] ?? v).FirstOrDefault();
                    break;
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE:
                    sText = Get<string>(Ptr<IFieldItem>(pField), "/V/Name");
                    break;
                default:
                    sText = values.FirstOrDefault();
                    sText = sText != null && ((long)Number(Inherited(pField, "/Ff")) & 8192) != 0 ? new string('*', sText.Length) : sText;
                    if (!string.IsNullOrEmpty(sText) && ((long)Number(Inherited(pField, "/Ff")) & 4096) != 0)
                    {
                        new XTextFormatter(g).DrawString(sText, pFont, pInk, new XRect(sBox.X, dB + 1, sBox.Width, Math.Max(dH - 2 * dB - 2, 1)));
                        return;
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(sText))
            {
                g.DrawString(sText, pFont, pInk, sBox, XStringFormats.CenterLeft);
            }
        }

        // A value as FDF syntax: a text as a literal (or UTF-16 hex) string, a name, an array.
        private static string Fdf(PdfItem pItem)
        {
            if (pItem is PdfArray pArray)
            {
                return "[" + string.Join(" ", pArray.Elements.Select(e => Fdf(Deref(e)))) + "]";
            }
            if (pItem is PdfName pName)
            {
                return "/" + string.Concat(pName.Value.Substring(1).Select(c => c > ' ' && c < 127 && "#()<>[]{}/%".IndexOf(c) < 0 ? c.ToString() : "#" + ((int)c).ToString("X2")));
            }
            string s = Text(pItem) ?? "";
            return s.All(c => c >= ' ' && c < 127)
                ? "(" + s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")"
                : "<FEFF" + string.Concat(Encoding.BigEndianUnicode.GetBytes(s).Select(b => b.ToString("X2"))) + ">";
        }
    }
}
