/*
 * Top-level PDF document. It loads from and saves to streams or paths, taking an optional password
 * string, an IPassword callback, progress reporting and a signature. It exposes pages, form
 * fields, bookmarks, fonts, images, layer groups, embedded files, a converter and a printer. Load
 * and Save also come as incremental-update variants, and there are PDF/A save methods and a
 * combine step.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IDocument
{
    /// <summary>
    /// sPass passes a password directly and pPass is an IPassword callback. The stream and path
    /// overloads take the same four arguments.
    /// </summary>
    void Load(System.IO.Stream pStream, string sPass, IPassword pPass, IProgress pProg);
    void LoadForIncUpdate(System.IO.Stream pStream, string sPass, IPassword pPass, IProgress pProg);
    void Load(string sPath, string sPass, IPassword pPass, IProgress pProg);
    void LoadForIncUpdate(string sPath, string sPass, IPassword pPass, IProgress pProg);
    void Save(System.IO.Stream pStream, IProgress pProg, ISignature pSign);
    void SaveWithUpdate(System.IO.Stream pStream, IProgress pProg, ISignature pSign);
    void Save(string sPath, IProgress pProg, ISignature pSign);
    /// <summary>
    /// Unlike the stream overload, the path form of SaveWithUpdate also takes sOrigPath as well as
    /// the destination path.
    /// </summary>
    void SaveWithUpdate(string sOrigPath, string sPath, IProgress pProg, ISignature pSign);
    void Clear();
    /// <summary>
    /// Takes the Save arguments plus a PDF_A_OPTIONS value, in both the stream and path overloads.
    /// </summary>
    void SavePDFA(System.IO.Stream pStream, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign);
    void SavePDFA(string sPath, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign);
    /// <summary>
    /// Each Get and Set pair exchanges document metadata or XFA content through a caller-supplied
    /// stream.
    /// </summary>
    void GetMetaData(System.IO.Stream pMetaData);
    void SetMetaData(System.IO.Stream pMetaData);
    void GetXFA(System.IO.Stream pXFA);
    void SetXFA(System.IO.Stream pXFA);

    IPages Pages { get; }
    IPDFPrinter PDFPrinter { get; }

    IDocumentInfo DocumentInfo { get; }
    ISecurityInfo SecurityInfo { get; }
    string JScript { get; set; }

    IBookmarks Bookmarks { get; }

    IFormFields FormFields { get; }

    IImages Images { get; }

    IFonts Fonts { get; }
    ILayerGroups LayerGroups { get; }

    IEmbFiles EmbFiles { get; }

    IPDFConverter PDFConverter { get; }

    /// <summary>
    /// All three flags are marshalled as single bytes across the native boundary.
    /// </summary>
    bool EnableQuickLoad { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool LockSource { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool EnableCompressedSave { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    IActions GetActions(PDF_EVENT_TYPE eType);

    void PrepareCombine();
    /// <summary>
    /// eFlags is a plain int rather than an enum, and the source is another IDocument.
    /// </summary>
    void Combine(IDocument pSourceDocument, int eFlags);

    /// <summary>
    /// Returns a native IntPtr selected by the ulong iNum.
    /// </summary>
    IntPtr GetHandle(ulong iNum);
}
