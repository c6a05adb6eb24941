/*
 * Form field collection. Fields can be looked up by index or IntPtr handle. It imports FDF and
 * exports FDF, XFDF or HTML to streams or paths, and provides a submit string, reset, refresh, an
 * auto-refresh flag and a field list.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IFormFields
{
    ulong Count { get; }

    IFieldItem GetItem(ulong iIndex);

    IFieldItem GetItemByHandle(IntPtr hFormField);

    /// <summary>
    /// Each import and export takes PDF_FDF_OPTIONS and an IFieldsList, and the stream and path
    /// overloads take identical options.
    /// </summary>
    void ImportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ImportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportXFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportXFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportHTML(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    void ExportHTML(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved);
    /// <summary>
    /// Unlike the other exports, this one returns a string and takes PDF_SUBMIT_OPTIONS instead of
    /// FDF options.
    /// </summary>
    string ExportForSubmit(PDF_SUBMIT_OPTIONS eOptions);

    void Reset();
    void Refresh();

    /// <summary>
    /// AutoRefresh is a one-byte marshalled flag that sits alongside the explicit Refresh call.
    /// </summary>
    bool AutoRefresh { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    IFieldsList GetList();
}
