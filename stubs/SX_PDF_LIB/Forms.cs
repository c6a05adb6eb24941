// Stand-in for the native engine SX_PDF_LIB: form fields, FDF and signatures. A field is a terminal field
// dictionary of the /AcroForm, a control its widget (the same dictionary when merged). Signing is a stand-in:
// signature fields keep their values and the ISignature callback runs at save; nothing is signed or verified.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SX_PDF_LIB_NET;
using static SX_PDF_LIB_NET.PDF_CONTROL_TYPE;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    // /FT and /Ff of a new field, by PDF_CONTROL_TYPE.
    private static readonly string[] s_FieldTypes = { "/Btn", "/Btn", "/Btn", "/Tx", "/Ch", "/Ch", "/Sig" };
    private static readonly int[] s_FieldFlags = { 65536, 0, 49152, 0, 0, 131072, 0 };
    private static readonly string[] s_SubFilters = { "adbe.x509.rsa_sha1", "adbe.pkcs7.sha1", "adbe.pkcs7.detached" };

    // Submit (URL...), FDF, XFDF, HTML: the document of {0}; a field {0} of values {1}; a value {1} of field {0}.
    private static readonly string[][] s_Formats =
    {
        new[] { "{0}", "{1}", "&{0}={1}" },
        new[] { "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [\n{0}] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n", "<< /T {0}{1} >>\n", "" },
        new[] { "<?xml version=\"1.0\"?>\n<xfdf xmlns=\"http://ns.adobe.com/xfdf/\">\n<fields>\n{0}</fields>\n</xfdf>\n", "<field name=\"{0}\">{1}</field>\n", "<value>{1}</value>" },
        new[] { "<!DOCTYPE html>\n<html><body><form>\n{0}</form></body></html>\n", "{1}", "<input name=\"{0}\" value=\"{1}\">\n" },
    };

    internal static IFormFields* FormFields(IDocument* pDoc)
    {
        return Ptr<IFormFields>(Obj(pDoc));
    }

    internal static List<IntPtr> Fields(void* pForm)
    {
        return Terminals(Form(Obj<PdfDocument>(pForm))).Select(f => (IntPtr)Ptr<IFieldItem>(f)).ToList();
    }

    internal static List<IntPtr> Controls(void* pOwner)
    {
        PdfDictionary pDict = Obj<PdfDictionary>(pOwner);
        return (pDict is PdfPage ? Dicts(pDict.Elements["/Annots"]).Where(a => a.Elements.GetName("/Subtype") == "/Widget") : Widgets(pDict)).Select(w => (IntPtr)Ptr<IFormControl>(w)).ToList();
    }

    internal static IFieldItem* FieldOf(void* pControl)
    {
        return Ptr<IFieldItem>(Field(Obj<PdfDictionary>(pControl)));
    }

    internal static string FieldName(void* pControl)
    {
        return FullName(Field(Obj<PdfDictionary>(pControl)));
    }

    // A button by its flags (push, radio, else check box); a choice by the combo flag.
    internal static PDF_CONTROL_TYPE ControlType(void* pControl)
    {
        int i = System.Array.IndexOf(s_FieldTypes, "/" + Text(Inherited(Obj<PdfDictionary>(pControl), "/FT")));
        long iFlags = (long)Number(Inherited(Obj<PdfDictionary>(pControl), "/Ff"));
        return (PDF_CONTROL_TYPE)(i <= 0 ? ((iFlags & 65536) != 0 ? 0 : (iFlags & 32768) != 0 ? 2 : 1) : i == 4 && (iFlags & 131072) != 0 ? 5 : i);
    }

    // A widget of the field (made when no field has the name); its index in /Annots.
    internal static ulong AddControl(void* pPage, string sFieldName, PDF_CONTROL_TYPE eType)
    {
        PdfPage pPdfPage = Obj<PdfPage>(pPage);
        PdfDocument pDoc = pPdfPage.Owner;
        PdfDictionary pField = Terminals(Form(pDoc)).FirstOrDefault(f => FullName(f) == sFieldName && f.Elements["/Kids"] != null);
        if (pField == null)
        {
            pField = NewIndirect(pDoc);
            Form(pDoc).Elements.Add(pField.Reference);
            pField.Elements["/T"] = ToPdf(sFieldName);
            pField.Elements.SetName("/FT", s_FieldTypes[(int)eType]);
            pField.Elements.SetInteger("/Ff", s_FieldFlags[(int)eType]);
        }
        PdfDictionary pWidget = NewIndirect(pDoc);
        ArrayOf(pField, "/Kids").Elements.Add(pWidget.Reference);
        pWidget.Elements["/Parent"] = pField.Reference;
        pWidget.Elements.SetName("/Subtype", "/Widget");
        double dTop = pPdfPage.MediaBox.Y2 - 40 - 30 * (Controls(pPage).Count % 20);
        pWidget.Elements["/Rect"] = Array(40, dTop - 20, eType is PDF_CONTROL_TYPE_CHECKBOX or PDF_CONTROL_TYPE_RADIOBUTTON ? 60 : 240, dTop);
        pWidget.Elements["/P"] = pPdfPage.Reference;
        pWidget.Elements.SetInteger("/F", 4);
        pWidget.Elements["/DA"] = new PdfString("/Helv 0 Tf 0 g");
        PdfArray pAnnots = ArrayOf(pPdfPage, "/Annots");
        pAnnots.Elements.Add(pWidget.Reference);
        Refresh(pWidget, false, eType == PDF_CONTROL_TYPE_RADIOBUTTON ? "Choice" + Widgets(pField).Count : null);
        return (ulong)pAnnots.Elements.Count - 1;
    }

    internal static void RemoveControl(void* pPage, ulong iIndex)
    {
        PdfDictionary pNode = Obj<PdfDictionary>((void*)At(Controls(pPage), iIndex));
        Unlink(ArrayOf(Obj<PdfPage>(pPage), "/Annots"), pNode);
        while (pNode != null && Dicts(pNode.Elements["/Kids"]).Count == 0)
        {
            PdfDictionary pUp = Deref(pNode.Elements["/Parent"]) as PdfDictionary;
            Unlink(pUp == null ? Form(DocumentOf(pNode)) : ArrayOf(pUp, "/Kids"), pNode);
            pNode = pUp;
        }
    }

    internal static void SetValue(void* pControl, string sValue)
    {
        PdfDictionary pField = Field(Obj<PdfDictionary>(pControl));
        Assign(pField, sValue == null ? null : Text(Inherited(pField, "/FT")) == "Btn" ? new PdfName("/" + sValue) : ToPdf(sValue));
    }

    // The on state of a check box or radio button: its appearance state other than /Off.
    internal static string OnState(void* pControl)
    {
        string sLast;
        PdfDictionary pStates = Walk(Obj(pControl), "/AP/N/Off", false, out sLast);
        return pStates?.Elements.Keys.FirstOrDefault(k => k != sLast)?.Substring(1) ?? "Yes";
    }

    internal static void SetOnState(void* pControl, string sName)
    {
        bool bOn = Get<string>(pControl, "/AS") == OnState(pControl);
        Refresh(Obj<PdfDictionary>(pControl), false, sName);
        if (bOn)
        {
            SetValue(pControl, sName);
        }
    }

    internal static void RefreshControls(void* p, bool bClearOnly)
    {
        PdfDocument pDoc = Obj(p) as PdfDocument;
        foreach (PdfDictionary pWidget in pDoc != null ? Terminals(Form(pDoc)).SelectMany(Widgets) : new[] { Obj<PdfDictionary>(p) })
        {
            Refresh(pWidget, bClearOnly, null);
        }
    }

    internal static PDF_ControlDesign Design(void* pControl)
    {
        PDF_ControlDesign sDesign = new PDF_ControlDesign { eBorderStyle = GetName<PDF_BORDER_STYLE>(pControl, "/BS/S"), dBorderWidth = Get<double>(pControl, "/BS/W"), sBorderColor = Get<PDF_Color>(pControl, "/MK/BC"), sBackColor = Get<PDF_Color>(pControl, "/MK/BG") };
        foreach (Match m in Regex.Matches(Text(Inherited(Obj<PdfDictionary>(pControl), "/DA")) ?? "", @"(?:([-\d.]+)\s+)+(Tf|g|rg|k)\b"))
        {
            double[] values = m.Groups[1].Captures.Cast<Capture>().Select(c => double.Parse(c.Value, CultureInfo.InvariantCulture)).ToArray();
            if (m.Groups[2].Value == "Tf")
            {
                sDesign.dFontSize = values.Last();
            }
            else
            {
                sDesign.sTextColor = (PDF_Color)FromPdf(Array(values), typeof(PDF_Color));
            }
        }
        return sDesign;
    }

    internal static void SetDesign(void* pControl, PDF_ControlDesign sDesign)
    {
        Set(pControl, "/MK/BC", sDesign.sBorderColor);
        Set(pControl, "/MK/BG", sDesign.sBackColor);
        Set(pControl, "/BS/W", sDesign.dBorderWidth);
        SetName(pControl, "/BS/S", sDesign.eBorderStyle);
        PdfArray pColor = (PdfArray)ToPdf(sDesign.sTextColor);
        string sDA = "/Helv " + new PdfReal(sDesign.dFontSize) + " Tf " + string.Join(" ", pColor.Elements) + (pColor.Elements.Count == 4 ? " k" : " rg");
        Obj<PdfDictionary>(pControl).Elements["/DA"] = new PdfString(sDA);
    }

    // The field's /Opt items: [export title], or one text for both.
    internal static List<string[]> Choices(void* pControl)
    {
        return Options(pControl).Elements.Select(Deref).Select(o => o is PdfArray a ? new[] { Text(a.Elements[0]), Text(a.Elements[a.Elements.Count - 1]) } : new[] { Text(o), Text(o) }).ToList();
    }

    internal static ulong ChoiceAdd(void* pControl, string sTitle, string sExportValue)
    {
        PdfArray pOptions = Options(pControl);
        pOptions.Elements.Add(new PdfArray(null, ToPdf(sExportValue), ToPdf(sTitle)));
        return (ulong)pOptions.Elements.Count - 1;
    }

    // Removes the item or moves it before iBefore (the count: to the end).
    internal static void ChoiceMove(void* pControl, ulong iItem, ulong iBefore, bool bRemove)
    {
        PdfArray pOptions = Options(pControl);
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
    }

    internal static List<bool> ChoiceSelection(void* pControl)
    {
        List<string> values = Values(Field(Obj<PdfDictionary>(pControl)));
        return Choices(pControl).Select(o => values.Contains(o[0])).ToList();
    }

    internal static void ChoiceSelect(void* pControl, ulong iItem, bool bSelected, bool bOnly)
    {
        string sExport = At(Choices(pControl), iItem)[0];
        List<string> values = bOnly ? new List<string>() : Values(Field(Obj<PdfDictionary>(pControl))).Where(v => v != sExport).ToList();
        if (bSelected)
        {
            values.Add(sExport);
        }
        Assign(Field(Obj<PdfDictionary>(pControl)), values.Count == 0 ? null : values.Count == 1 ? ToPdf(values[0]) : new PdfArray(null, values.Select(ToPdf).ToArray()));
    }

    internal static PDF_SIGN_TYPE SignType(void* pControl)
    {
        return (PDF_SIGN_TYPE)System.Array.IndexOf(s_SubFilters, Get<string>(FieldOf(pControl), "/V/SubFilter"));
    }

    internal static void SetSignType(void* pControl, PDF_SIGN_TYPE eType)
    {
        string sLast;
        PdfDictionary pSig = Walk(Obj(FieldOf(pControl)), "/V/SubFilter", true, out sLast);
        pSig.Elements.SetName("/Filter", "/Adobe.PPKLite");
        pSig.Elements.Remove(sLast);
        if (eType != PDF_SIGN_TYPE.PDF_SIGN_TYPE_UNDEFINED)
        {
            pSig.Elements.SetName(sLast, "/" + s_SubFilters[(int)eType]);
        }
    }

    internal static void ResetFields(void* pForm)
    {
        ResetFields(Obj<PdfDocument>(pForm), null, false);
    }

    internal static void ResetFields(PdfDocument pDoc, PdfArray pFields, bool bExclude)
    {
        foreach (PdfDictionary pField in Terminals(Form(pDoc)).Where(f => pFields == null || Listed(pFields, f) != bExclude))
        {
            Assign(pField, Inherited(pField, "/DV"));
        }
    }

    internal static void ImportFDF(void* pForm, CIStreamWrapper* pStream, string sPath, IFieldsList* pList)
    {
        ImportFDFData(Obj<PdfDocument>(pForm), sPath != null ? ReadFile(sPath) : ReadAll(pStream), Obj<PdfArray>(pList));
    }

    internal static void ImportFDFData(PdfDocument pDoc, byte[] data, PdfArray pList = null)
    {
        // PDFsharp reads PDF files only: the FDF body gets a PDF header and a cross-reference table.
        Encoding pLatin = Encoding.GetEncoding(28591);
        string sData = pLatin.GetString(data);
        int iStart = sData.IndexOf("%FDF-");
        int iTrailer = sData.LastIndexOf("trailer");
        PdfDocument pFDF;
        try
        {
            string sBody = "%PDF" + sData.Substring(iStart + 4, iTrailer - iStart - 4);
            string sXref = string.Concat(Regex.Matches(sBody, @"(?<!\d)(\d+)\s+\d+\s+obj\b").Cast<Match>().Select(m => m.Groups[1].Value + " 1\n" + m.Index.ToString("D10") + " 00000 n \n"));
            pFDF = PdfReader.Open(new MemoryStream(pLatin.GetBytes(sBody + "xref\n" + sXref + sData.Substring(iTrailer) + "\nstartxref\n" + sBody.Length + "\n%%EOF\n")), PdfDocumentOpenMode.Import);
        }
        catch (Exception e)
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "the data is not FDF: " + e.Message);
        }
        string sLast;
        Import(Walk(pFDF, "/FDF/Fields", false, out sLast)?.Elements[sLast], "", Terminals(Form(pDoc)).Where(f => pList == null || Listed(pList, f)).ToList());
    }

    private static void Import(PdfItem pLevel, string sPrefix, List<PdfDictionary> fields)
    {
        foreach (PdfDictionary pEntry in Dicts(pLevel))
        {
            string sName = sPrefix + Text(pEntry.Elements["/T"]);
            foreach (PdfDictionary pField in fields.Where(f => pEntry.Elements["/V"] != null && FullName(f) == sName))
            {
                Assign(pField, pEntry.Elements["/V"]);
            }
            Import(pEntry.Elements["/Kids"], sName + ".", fields);
        }
    }

    // The listed (else all) exportable fields; those without a value with PDF_FDF_EXPORT_ALL (SUBMIT_DEFAULT) only.
    internal static string ExportForm(void* pForm, string sFormat, CIStreamWrapper* pStream, string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList* pList)
    {
        PdfArray pFields = Obj<PdfArray>(pList);
        int iFormat = System.Array.IndexOf(new[] { "FDF", "XFDF", "HTML" }, sFormat) + 1;
        string[] format = s_Formats[iFormat];
        Func<string, string> pEsc = iFormat == 0 ? Uri.EscapeDataString : iFormat == 1 ? s => Fdf(ToPdf(s)) : (Func<string, string>)System.Security.SecurityElement.Escape;
        string sData = "";
        foreach (PdfDictionary pField in Terminals(Form(Obj<PdfDocument>(pForm))).Where(f => (pFields == null || Listed(pFields, f)) && ((long)Number(Inherited(f, "/Ff")) & 4) == 0 && (eOptions != 0 || Values(f).Count > 0)))
        {
            string sName = pEsc(FullName(pField));
            string sValues = string.Concat(Values(pField).DefaultIfEmpty("").Select(v => string.Format(format[2], sName, pEsc(v))));
            sData += string.Format(format[1], sName, iFormat != 1 ? sValues : Values(pField).Count > 0 ? " /V " + Fdf(pField.Elements["/V"]) : "");
        }
        sData = string.Format(format[0], sData).TrimStart('&');
        try
        {
            if (sPath != null)
            {
                File.WriteAllText(sPath, sData);
            }
        }
        catch (Exception e)
        {
            throw Fail(PDFExceptionType.PDF_BADPATH, e.Message);
        }
        if (pStream != null)
        {
            WriteAll(pStream, Encoding.UTF8.GetBytes(sData));
        }
        return sData;
    }

    // A value in FDF syntax: texts as UTF-16, names and arrays as they are.
    private static string Fdf(PdfItem pItem)
    {
        pItem = Deref(pItem);
        return pItem is PdfArray ? "[" + string.Join(" ", ((PdfArray)pItem).Elements.Select(Fdf)) + "]" : pItem is PdfName ? pItem.ToString() : ToPdf(Text(pItem)).ToString();
    }

    private static PdfArray ArrayOf(PdfDictionary pDict, string sKey)
    {
        if (!(Deref(pDict.Elements[sKey]) is PdfArray))
        {
            pDict.Elements[sKey] = new PdfArray(DocumentOf(pDict));
        }
        return (PdfArray)Deref(pDict.Elements[sKey]);
    }

    private static PdfArray Form(PdfDocument pDoc)
    {
        string sLast;
        return ArrayOf(Walk(pDoc, "/AcroForm/Fields", true, out sLast), sLast);
    }

    private static List<PdfDictionary> Dicts(PdfItem pArray)
    {
        return (Deref(pArray) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>().ToList() ?? new List<PdfDictionary>();
    }

    private static List<PdfDictionary> Terminals(PdfItem pLevel)
    {
        return Dicts(pLevel).SelectMany(f => Dicts(f.Elements["/Kids"]).Any(k => k.Elements["/T"] != null) ? Terminals(f.Elements["/Kids"]) : new List<PdfDictionary> { f }).ToList();
    }

    // A widget's field: the widget itself when merged, else its parent.
    private static PdfDictionary Field(PdfDictionary pWidget)
    {
        return pWidget.Elements["/T"] == null && Deref(pWidget.Elements["/Parent"]) is PdfDictionary pParent ? pParent : pWidget;
    }

    private static List<PdfDictionary> Widgets(PdfDictionary pField)
    {
        return pField.Elements["/Kids"] == null ? new List<PdfDictionary> { pField } : Dicts(pField.Elements["/Kids"]).Where(k => k.Elements["/T"] == null).ToList();
    }

    private static void Unlink(PdfArray pArray, PdfDictionary pItem)
    {
        pArray.Elements.Remove(pArray.Elements.FirstOrDefault(e => Deref(e) == pItem));
    }

    private static PdfItem Inherited(PdfDictionary pDict, string sKey)
    {
        return pDict == null ? null : Deref(pDict.Elements[sKey]) ?? Inherited(Deref(pDict.Elements["/Parent"]) as PdfDictionary, sKey);
    }

    private static string Text(PdfItem pItem)
    {
        return (string)FromPdf(pItem, typeof(string));
    }

    private static string FullName(PdfDictionary pField)
    {
        PdfDictionary pParent = Deref(pField.Elements["/Parent"]) as PdfDictionary;
        string sName = Text(pField.Elements["/T"]);
        return pParent == null ? sName : sName == null ? FullName(pParent) : FullName(pParent) + "." + sName;
    }

    private static bool Listed(PdfArray pList, PdfDictionary pField)
    {
        return pField != null && (pList.Elements.Select(Deref).Any(e => e == pField || e is PdfString && Text(e) == FullName(pField)) || Listed(pList, Deref(pField.Elements["/Parent"]) as PdfDictionary));
    }

    private static List<string> Values(PdfDictionary pField)
    {
        PdfItem pValue = Deref(pField.Elements["/V"]);
        return (pValue is PdfArray ? ((PdfArray)pValue).Elements.Select(Deref) : new[] { pValue }).Where(i => i is PdfString || i is PdfName).Select(Text).ToList();
    }

    private static PdfArray Options(void* pControl)
    {
        return ArrayOf(Field(Obj<PdfDictionary>(pControl)), "/Opt");
    }

    // Sets /V (null or a dictionary: none), the states (/AS) shown, and with AutoRefresh the appearances.
    private static void Assign(PdfDictionary pField, PdfItem pValue)
    {
        pField.Elements.Remove("/V");
        if (pValue != null && !(Deref(pValue) is PdfDictionary))
        {
            pField.Elements["/V"] = Deref(pValue);
        }
        foreach (PdfDictionary pWidget in Widgets(pField))
        {
            string sOn = OnState(Ptr<IFormControl>(pWidget));
            if (pWidget.Elements["/AS"] != null)
            {
                pWidget.Elements.SetName("/AS", Values(pField).Contains(sOn) ? "/" + sOn : "/Off");
            }
            if (Get<bool>(Ptr<IFormFields>(DocumentOf(pField)), "AutoRefresh"))
            {
                Refresh(pWidget, false, null);
            }
        }
    }

    // The normal appearance (a button's on state): the value, a caption or a check mark; empty when bClear.
    private static void Refresh(PdfDictionary pWidget, bool bClear, string sOnState)
    {
        IFormControl* pControl = Ptr<IFormControl>(pWidget);
        PDF_CONTROL_TYPE eType = ControlType(pControl);
        string sOn = eType is PDF_CONTROL_TYPE_CHECKBOX or PDF_CONTROL_TYPE_RADIOBUTTON ? sOnState ?? OnState(pControl) : null;
        string sText = bClear ? null : eType == PDF_CONTROL_TYPE_PUSHBUTTON ? Get<string>(pControl, "/MK/CA") : sOn != null ? "✓" : Values(Field(pWidget)).FirstOrDefault();
        string sLast;
        PdfDictionary pAP = Walk(pWidget, "/AP/N", true, out sLast);
        pAP.Elements.Remove(sLast);
        CanvasText(Canvas(pControl), sText ?? "", "DejaVu Sans", Design(pControl).dFontSize > 0 ? Design(pControl).dFontSize : 10);
        if (sOn != null)
        {
            PdfDictionary pStates = new PdfDictionary();
            pStates.Elements["/" + sOn] = pAP.Elements[sLast];
            pAP.Elements[sLast] = pStates;
            pWidget.Elements["/AS"] = pWidget.Elements["/AS"] ?? new PdfName("/Off");
        }
    }
}
