// Stand-in for the native engine SX_PDF_LIB: form fields (terminal /AcroForm fields), controls (their widgets),
// FDF and signatures. Signing is a stand-in: the ISignature callback runs at save, nothing is signed.
using System;
using System.Collections.Generic;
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
    private static readonly string[] s_FieldTypes = { "Btn", "Btn", "Btn", "Tx", "Ch", "Ch", "Sig" };
    private static readonly int[] s_FieldFlags = { 65536, 0, 49152, 0, 0, 131072, 0 };

    private static readonly string[][] s_Formats =
    {
        new[] { "{0}", "{1}", "&{0}={1}" },
        new[] { "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [\n{0}] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n", "<< /T {0}{1} >>\n", "" },
        new[] { "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\">\n<fields>\n{0}</fields>\n</xfdf>\n", "<field name=\"{0}\">{1}</field>\n", "<value>{1}</value>" },
        new[] { "<!DOCTYPE html>\n<form>\n{0}</form>\n", "{1}", "<input name=\"{0}\" value=\"{1}\">\n" },
    };

    internal static IFormFields* FormFields(IDocument* pDoc)
    {
        return (IFormFields*)pDoc;
    }

    internal static List<IntPtr> Fields(void* pForm)
    {
        return Terminals(Form(Obj<PdfDocument>(pForm))).Select(f => (IntPtr)Ptr<IFieldItem>(f)).ToList();
    }

    internal static List<IntPtr> Controls(void* pOwner)
    {
        return (Obj(pOwner) is PdfPage ? Annots((IControls*)pOwner) : Widgets(Obj<PdfDictionary>(pOwner))).Select(w => (IntPtr)Ptr<IFormControl>(w)).ToList();
    }

    internal static IFieldItem* FieldOf(void* pControl)
    {
        return Ptr<IFieldItem>(Field(pControl));
    }

    internal static string FieldName(void* pControl)
    {
        return FullName(Field(pControl));
    }

    internal static PDF_CONTROL_TYPE ControlType(void* pControl)
    {
        PdfDictionary pWidget = Obj<PdfDictionary>(pControl);
        int i = System.Array.IndexOf(s_FieldTypes, Text(Inherited(pWidget, "/FT")));
        long iFlags = (long)Number(Inherited(pWidget, "/Ff"));
        return (PDF_CONTROL_TYPE)(i <= 0 ? ((iFlags & 65536) != 0 ? 0 : (iFlags & 32768) != 0 ? 2 : 1) : i == 4 && (iFlags & 131072) != 0 ? 5 : i);
    }

    internal static ulong AddControl(void* pPage, string sFieldName, PDF_CONTROL_TYPE eType)
    {
        PdfDocument pDoc = Obj<PdfPage>(pPage).Owner;
        PdfDictionary pField = Terminals(Form(pDoc)).FirstOrDefault(f => FullName(f) == sFieldName && f.Elements["/Kids"] != null);
        if (pField == null)
        {
            pField = NewIndirect(pDoc);
            Form(pDoc).Elements.Add(pField.Reference);
            pField.Elements["/T"] = ToPdf(sFieldName);
            pField.Elements.SetName("/FT", "/" + s_FieldTypes[(int)eType]);
            pField.Elements.SetInteger("/Ff", s_FieldFlags[(int)eType]);
        }
        PdfDictionary pWidget = NewAnnot(Obj<PdfPage>(pPage), "Widget");
        ArrayAt(Ptr<IFieldItem>(pField), "/Kids").Elements.Add(pWidget.Reference);
        pWidget.Elements["/Parent"] = pField.Reference;
        pWidget.Elements.SetInteger("/F", 4);
        pWidget.Elements["/DA"] = new PdfString("/Helv 0 Tf 0 g");
        Refresh(pWidget, false, eType == PDF_CONTROL_TYPE_RADIOBUTTON ? "Choice" + Widgets(pField).Count : null);
        return AnnotCount((IAnnotations*)pPage) - 1;
    }

    internal static void RemoveControl(void* pPage, ulong iIndex)
    {
        PdfDictionary pNode = At(Annots((IControls*)pPage), iIndex);
        AnnotRemove((IControls*)pPage, iIndex);
        while (pNode != null && Dicts(pNode.Elements["/Kids"]).Count == 0)
        {
            PdfDictionary pUp = Deref(pNode.Elements["/Parent"]) as PdfDictionary;
            (pUp == null ? Form(DocumentOf(pNode)) : ArrayAt(Ptr<IFieldItem>(pUp), "/Kids")).Elements.Remove(pNode.Reference);
            pNode = pUp;
        }
    }

    internal static void SetValue(void* pControl, string sValue)
    {
        PdfDictionary pField = Field(pControl);
        Assign(pField, sValue == null ? null : Text(Inherited(pField, "/FT")) == "Btn" ? new PdfName("/" + sValue) : ToPdf(sValue));
    }

    internal static string OnState(void* pControl)
    {
        return Walk(Obj(pControl), "/AP/N/Off", false, out _)?.Elements.Keys.FirstOrDefault(k => k != "/Off")?.Substring(1) ?? "Yes";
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
        foreach (PdfDictionary pWidget in Obj(p) is PdfDocument pDoc ? Terminals(Form(pDoc)).SelectMany(Widgets) : new[] { Obj<PdfDictionary>(p) })
        {
            Refresh(pWidget, bClearOnly, null);
        }
    }

    internal static PDF_ControlDesign Design(void* pControl)
    {
        PDF_ControlDesign sDesign = new PDF_ControlDesign { eBorderStyle = GetName<PDF_BORDER_STYLE>(pControl, "/BS/S"), dBorderWidth = Get<double>(pControl, "/BS/W"), sBorderColor = Get<PDF_Color>(pControl, "/MK/BC"), sBackColor = Get<PDF_Color>(pControl, "/MK/BG") };
        foreach (Match m in Regex.Matches(Text(Inherited(Obj<PdfDictionary>(pControl), "/DA")) ?? "", @"(?:([-\d.]+)\s+)+(Tf|g|rg|k)\b"))
        {
            double[] values = m.Groups[1].Captures.Cast<Capture>().Select(c => System.Xml.XmlConvert.ToDouble(c.Value)).ToArray();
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
        SetBytes(pControl, "/DA", "/Helv " + new PdfReal(sDesign.dFontSize) + " Tf " + string.Join(" ", pColor.Elements) + (pColor.Elements.Count == 4 ? " k" : " rg"));
    }

    internal static List<string[]> Choices(void* pControl)
    {
        return ArrayAt(FieldOf(pControl), "/Opt").Elements.Select(o => Deref(o) is PdfArray a ? new[] { Text(a.Elements[0]), Text(a.Elements.Last()) } : new[] { Text(o), Text(o) }).ToList();
    }

    internal static ulong ChoiceAdd(void* pControl, string sTitle, string sExportValue)
    {
        ArrayAt(FieldOf(pControl), "/Opt").Elements.Add(new PdfArray(null, ToPdf(sExportValue), ToPdf(sTitle)));
        return (ulong)Choices(pControl).Count - 1;
    }

    internal static void ChoiceMove(void* pControl, ulong iItem, ulong iBefore, bool bRemove)
    {
        PdfArray pOptions = ArrayAt(FieldOf(pControl), "/Opt");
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
        return Choices(pControl).Select(o => Values(Field(pControl)).Contains(o[0])).ToList();
    }

    internal static void ChoiceSelect(void* pControl, ulong iItem, bool bSelected, bool bOnly)
    {
        string sExport = At(Choices(pControl), iItem)[0];
        PdfDictionary pField = Field(pControl);
        List<string> values = bOnly ? new List<string>() : Values(pField).Where(v => v != sExport).ToList();
        if (bSelected)
        {
            values.Add(sExport);
        }
        Assign(pField, values.Count == 0 ? null : values.Count == 1 ? ToPdf(values[0]) : new PdfArray(null, values.Select(ToPdf).ToArray()));
    }

    internal static PDF_SIGN_TYPE SignType(void* pControl)
    {
        return GetName<PDF_SIGN_TYPE>(FieldOf(pControl), "/V/SubFilter");
    }

    internal static void SetSignType(void* pControl, PDF_SIGN_TYPE eType)
    {
        SetName(FieldOf(pControl), "/V/Filter", "Adobe.PPKLite");
        SetName(FieldOf(pControl), "/V/SubFilter", eType);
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
        Match pFile = Regex.Match(s_Latin.GetString(data), "%FDF(.*)(trailer.*)", RegexOptions.Singleline);
        string sBody = "%PDF" + pFile.Groups[1].Value;
        string sXref = string.Concat(Regex.Matches(sBody, @"(?<!\d)(\d+)\s+\d+\s+obj\b").Cast<Match>().Select(m => m.Groups[1].Value + " 1\n" + m.Index.ToString("D10") + " 00000 n \n"));
        PdfDocument pFDF;
        try
        {
            pFDF = PdfReader.Open(new MemoryStream(s_Latin.GetBytes(sBody + "xref\n" + sXref + pFile.Groups[2].Value + "\nstartxref\n" + sBody.Length + "\n%%EOF\n")), PdfDocumentOpenMode.Import);
        }
        catch (Exception e)
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "not FDF: " + e.Message);
        }
        Import(Walk(pFDF, "/FDF/Fields", false, out string sLast)?.Elements[sLast], "", Terminals(Form(pDoc)).Where(f => pList == null || Listed(pList, f)).ToList());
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

    internal static string ExportForm(void* pForm, string sFormat, CIStreamWrapper* pStream, string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList* pList)
    {
        PdfArray pFields = Obj<PdfArray>(pList);
        int iFormat = System.Array.IndexOf(new[] { "FDF", "XFDF", "HTML" }, sFormat) + 1;
        string[] format = s_Formats[iFormat];
        Func<string, string> pEsc = iFormat == 0 ? Uri.EscapeDataString : iFormat == 1 ? s => ToPdf(s).ToString() : (Func<string, string>)System.Security.SecurityElement.Escape;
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

    private static string Fdf(PdfItem pItem)
    {
        pItem = Deref(pItem);
        return pItem is PdfArray a ? "[" + string.Join(" ", a.Elements.Select(Fdf)) + "]" : pItem is PdfName ? pItem.ToString() : ToPdf(Text(pItem)).ToString();
    }

    private static PdfArray Form(PdfDocument pDoc)
    {
        return ArrayAt(Ptr<IFormFields>(pDoc), "/AcroForm/Fields");
    }

    private static List<PdfDictionary> Dicts(PdfItem pArray)
    {
        return (Deref(pArray) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>().ToList() ?? new List<PdfDictionary>();
    }

    private static List<PdfDictionary> Terminals(PdfItem pLevel)
    {
        return Dicts(pLevel).SelectMany(f => Dicts(f.Elements["/Kids"]).Any(k => k.Elements["/T"] != null) ? Terminals(f.Elements["/Kids"]) : new List<PdfDictionary> { f }).ToList();
    }

    private static PdfDictionary Field(void* pControl)
    {
        PdfDictionary pWidget = Obj<PdfDictionary>(pControl);
        return pWidget.Elements["/T"] == null && Deref(pWidget.Elements["/Parent"]) is PdfDictionary pParent ? pParent : pWidget;
    }

    private static List<PdfDictionary> Widgets(PdfDictionary pField)
    {
        return pField.Elements["/Kids"] == null ? new List<PdfDictionary> { pField } : Dicts(pField.Elements["/Kids"]).Where(k => k.Elements["/T"] == null).ToList();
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
        return (pValue is PdfArray a ? a.Elements.Select(Deref) : new[] { pValue }).Where(i => i is PdfString or PdfName).Select(Text).ToList();
    }

    private static void Assign(PdfDictionary pField, PdfItem pValue)
    {
        pField.Elements.Remove("/V");
        if (Deref(pValue) is not (null or PdfDictionary))
        {
            pField.Elements["/V"] = Deref(pValue);
        }
        foreach (PdfDictionary pWidget in Widgets(pField))
        {
            if (pWidget.Elements["/AS"] != null)
            {
                string sOn = OnState(Ptr<IFormControl>(pWidget));
                pWidget.Elements.SetName("/AS", Values(pField).Contains(sOn) ? "/" + sOn : "/Off");
            }
            if (Get<bool>(Ptr<IFormFields>(DocumentOf(pField)), "AutoRefresh"))
            {
                Refresh(pWidget, false, null);
            }
        }
    }

    private static void Refresh(PdfDictionary pWidget, bool bClear, string sOnState)
    {
        IFormControl* pControl = Ptr<IFormControl>(pWidget);
        PDF_CONTROL_TYPE eType = ControlType(pControl);
        string sOn = eType is PDF_CONTROL_TYPE_CHECKBOX or PDF_CONTROL_TYPE_RADIOBUTTON ? sOnState ?? OnState(pControl) : null;
        string sText = bClear ? null : eType == PDF_CONTROL_TYPE_PUSHBUTTON ? Get<string>(pControl, "/MK/CA") : sOn != null ? "✓" : Values(Field(pControl)).Select(v => eType >= PDF_CONTROL_TYPE_LISTBOX ? Choices(pControl).FirstOrDefault(o => o[0] == v)?[1] ?? v : v).FirstOrDefault();
        PdfDictionary pAP = Walk(pWidget, "/AP/N", true, out string sLast);
        pAP.Elements.Remove(sLast);
        double dSize = Design(pControl).dFontSize;
        CanvasText(Canvas(pControl), sText ?? "", "DejaVu Sans", dSize > 0 ? dSize : 10);
        if (sOn != null)
        {
            PdfDictionary pStates = new PdfDictionary();
            pStates.Elements["/" + sOn] = pAP.Elements[sLast];
            pAP.Elements[sLast] = pStates;
            pWidget.Elements["/AS"] = pWidget.Elements["/AS"] ?? new PdfName("/Off");
        }
    }
}
