// Stand-in for the native engine SX_PDF_LIB: the library, its documents, load and save.
// PDF work is handed on to PDFsharp; fonts come from the TTF files under /usr/share/fonts and the
// resource directory that IDocuments.SetResDirectory names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

// The loaded library: the pointers of its documents (a document keeps its pointer when it is
// loaded again) and the RichEdit factory.
internal sealed class Library
{
    internal readonly List<IntPtr> Docs = new List<IntPtr>();
    internal object RichEdit;
}

// Resolves a font family to a TTF file of the machine or of the resource directory.
internal sealed class FontFiles : IFontResolver
{
    internal static readonly List<string> Directories = new List<string> { "/usr/share/fonts" };

    internal static string Find(string sFamily, bool bBold, bool bItalic)
    {
        List<string> files = Directories.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.ttf", SearchOption.AllDirectories)).ToList();
        string sWanted = (sFamily ?? "").Replace(" ", "").ToLowerInvariant();
        Func<string, bool> pStyle = f =>
        {
            string sName = Path.GetFileNameWithoutExtension(f).ToLowerInvariant();
            return sName.Contains("bold") == bBold && (sName.Contains("italic") || sName.Contains("oblique")) == bItalic && !sName.Contains("condensed") && !sName.Contains("light");
        };
        Func<string, string> pFamily = f => Path.GetFileNameWithoutExtension(f).Split('-')[0].ToLowerInvariant();
        return files.Where(pStyle).FirstOrDefault(f => pFamily(f) == sWanted)
            ?? files.Where(pStyle).FirstOrDefault(f => pFamily(f).StartsWith(sWanted))
            ?? files.Where(pStyle).FirstOrDefault(f => pFamily(f) == "dejavusans")
            ?? files.FirstOrDefault();
    }

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
    {
        string sFile = Find(familyName, bold, italic);
        return sFile == null ? null : new FontResolverInfo(sFile);
    }

    public byte[] GetFont(string faceName)
    {
        return File.ReadAllBytes(faceName);
    }
}

internal static unsafe partial class Engine
{
    internal static IPDFLibrary* OpenLibrary()
    {
        if (GlobalFontSettings.FontResolver == null)
        {
            GlobalFontSettings.FontResolver = new FontFiles();
        }
        return Ptr<IPDFLibrary>(new Library());
    }

    internal static void CloseLibrary(IPDFLibrary* pLib)
    {
        Obj<Library>(pLib).Docs.Clear();
    }

    internal static RichEdit.IRichEdit* GetRichEdit(IPDFLibrary* pLib)
    {
        Library pLibrary = Obj<Library>(pLib);
        return Ptr<RichEdit.IRichEdit>(pLibrary.RichEdit ?? (pLibrary.RichEdit = new RichEdit.Factory()));
    }

    internal static ulong DocCount(IDocuments* pDocs)
    {
        return (ulong)Obj<Library>(pDocs).Docs.Count;
    }

    internal static ulong DocAdd(IDocuments* pDocs)
    {
        List<IntPtr> docs = Obj<Library>(pDocs).Docs;
        docs.Add((IntPtr)Ptr<IDocument>(new PdfDocument()));
        return (ulong)docs.Count - 1;
    }

    internal static IDocument* DocItem(IDocuments* pDocs, ulong iIndex)
    {
        return (IDocument*)At(Obj<Library>(pDocs).Docs, iIndex);
    }

    internal static ulong DocIndexOf(IDocuments* pDocs, IDocument* pDoc)
    {
        return (ulong)Obj<Library>(pDocs).Docs.IndexOf((IntPtr)pDoc);
    }

    internal static void DocRemove(IDocuments* pDocs, ulong iIndex)
    {
        At(Obj<Library>(pDocs).Docs, iIndex);
        Obj<Library>(pDocs).Docs.RemoveAt((int)iIndex);
    }

    internal static void SetResDirectory(IDocuments* pDocs, string sResDirectory)
    {
        if (!Directory.Exists(sResDirectory))
        {
            throw Fail(PDFExceptionType.PDF_BADPATH, sResDirectory + " does not exist");
        }
        FontFiles.Directories.Insert(0, sResDirectory);
    }

    internal static void Clear(IDocument* pDoc)
    {
        Retarget(pDoc, new PdfDocument());
    }

    internal static byte[] ReadFile(string sPath)
    {
        if (!File.Exists(sPath))
        {
            throw Fail(PDFExceptionType.PDF_BADPATH, sPath + " does not exist");
        }
        return File.ReadAllBytes(sPath);
    }

    internal static void Load(IDocument* pDoc, string sPath, string sPass, bs* pPass, CNPDFProgressWrapper* pProg)
    {
        Load(pDoc, ReadFile(sPath), sPass, pPass, pProg);
    }

    internal static void Load(IDocument* pDoc, CIStreamWrapper* pStream, string sPass, bs* pPass, CNPDFProgressWrapper* pProg)
    {
        Load(pDoc, ReadAll(pStream), sPass, pPass, pProg);
    }

    private static void Load(IDocument* pDoc, byte[] data, string sPass, bs* pPass, CNPDFProgressWrapper* pProg)
    {
        Progress(pProg, 0);
        string sHead = System.Text.Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 1024));
        if (!sHead.Contains("%PDF-"))
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "the data is not a PDF document");
        }
        // The caller's IPassword is asked once; a document opened with its user password only is
        // opened read-only (PDFsharp asks again for the owner password to modify it).
        bool bAsked = false;
        string sGiven = sPass;
        PdfPasswordProvider pProvider = args =>
        {
            args.Abort = bAsked || pPass == null;
            if (!args.Abort)
            {
                bAsked = true;
                args.Password = sGiven = Module1.GetPassword(pPass).PasswordRequest();
                args.Abort = args.Password == null;
            }
        };
        PdfDocument pNew;
        try
        {
            pNew = string.IsNullOrEmpty(sPass)
                ? PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Modify, pProvider, null)
                : PdfReader.Open(new MemoryStream(data), sPass, PdfDocumentOpenMode.Modify, pProvider, null);
            pNew = pNew ?? PdfReader.Open(new MemoryStream(data), sGiven ?? "", PdfDocumentOpenMode.Import, null);
        }
        catch (Exception e) when (!(e is PDFException))
        {
            bool bPass = e.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0;
            throw Fail(bPass ? (PDFExceptionType)Module1.BadPassErrorCode(null) : PDFExceptionType.PDF_BADFORMAT, e.Message);
        }
        Progress(pProg, 50);
        Dictionary<string, object> pBag = Bag(pNew);
        foreach (KeyValuePair<string, object> pValue in Bag(Obj(pDoc)))
        {
            pBag[pValue.Key] = pValue.Value;
        }
        Bag(pNew.SecuritySettings)["Encryption"] = System.Text.Encoding.ASCII.GetString(data).Contains("/Encrypt");
        Retarget(pDoc, pNew);
        Progress(pProg, 100);
    }

    internal static void Save(IDocument* pDoc, string sPath, CNPDFProgressWrapper* pProg, CNPDFSignatureWrapper* pSign, bool bPDFA)
    {
        byte[] data = Save(pDoc, pProg, pSign, bPDFA);
        try
        {
            File.WriteAllBytes(sPath, data);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
        {
            throw Fail(PDFExceptionType.PDF_BADPATH, e.Message);
        }
    }

    internal static void Save(IDocument* pDoc, CIStreamWrapper* pStream, CNPDFProgressWrapper* pProg, CNPDFSignatureWrapper* pSign, bool bPDFA)
    {
        WriteAll(pStream, Save(pDoc, pProg, pSign, bPDFA));
    }

    private static byte[] Save(IDocument* pDoc, CNPDFProgressWrapper* pProg, CNPDFSignatureWrapper* pSign, bool bPDFA)
    {
        PdfDocument pPdf = Obj<PdfDocument>(pDoc);
        Progress(pProg, 0);
        EmbedFonts(pDoc);
        if (pSign != null)
        {
            foreach (PdfDictionary pWidget in SignatureFields(pPdf).SelectMany(Widgets))
            {
                Module1.SignatureConfirmation(pSign, Ptr<IFormControl>(pWidget));
            }
        }
        bool bCompressed = Get<bool>(pDoc, "EnableCompressedSave");
        pPdf.Options.CompressContentStreams = bCompressed;
        pPdf.Options.NoCompression = !bCompressed;
        ApplySecurity(pPdf);
        if (bPDFA && !pPdf.IsPdfA)
        {
            pPdf.SetPdfA();
        }
        byte[] data = SaveCopy(pPdf);
        Progress(pProg, 100);
        return data;
    }

    // The signature fields of a document's form, in the order of its field tree.
    internal static IEnumerable<PdfDictionary> SignatureFields(PdfDocument pPdf)
    {
        return Terminals(Walk(pPdf, "/AcroForm/Fields", false, out string sLast)?.Elements[sLast]).Where(f => Text(Inherited(f, "/FT")) == "Sig");
    }

    private static void ApplySecurity(PdfDocument pPdf)
    {
        Dictionary<string, object> pBag = Bag(pPdf.SecuritySettings);
        object pValue;
        bool bEncrypt = pBag.TryGetValue("Encryption", out pValue) && (bool)pValue;
        if (!bEncrypt)
        {
            pPdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            return;
        }
        string sUser = pBag.TryGetValue("UserPassword", out pValue) ? (string)pValue : null;
        string sOwner = pBag.TryGetValue("OwnerPassword", out pValue) ? (string)pValue : null;
        if (sUser == null && sOwner == null)
        {
            return;    // loaded encrypted and not changed: PDFsharp keeps the encryption it read
        }
        pPdf.SecuritySettings.UserPassword = sUser ?? "";
        pPdf.SecuritySettings.OwnerPassword = string.IsNullOrEmpty(sOwner) ? sUser ?? "" : sOwner;
        PDF_ENCRYPTION_ALGORITHM eAlgorithm = pBag.TryGetValue("EncAlgorithm", out pValue) ? (PDF_ENCRYPTION_ALGORITHM)pValue : PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_RC4;
        PDF_ENCRYPTION_KEY eKey = pBag.TryGetValue("EncKeyLength", out pValue) ? (PDF_ENCRYPTION_KEY)pValue : PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_128;
        if (eAlgorithm == PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES)
        {
            pPdf.SecurityHandler.SetEncryptionToV4UsingAES(true);
        }
        else if (eKey == PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_40)
        {
            pPdf.SecurityHandler.SetEncryptionToV1();
        }
        else
        {
            pPdf.SecurityHandler.SetEncryptionToV2With128Bits();
        }
    }

    // The key length and algorithm of a loaded document, unless set since.
    internal static T Security<T>(ISecurityInfo* pInfo, string sKey)
    {
        PdfSharp.Pdf.Security.PdfSecuritySettings pSettings = Obj<PdfSharp.Pdf.Security.PdfSecuritySettings>(pInfo);
        object pValue;
        if (Bag(pSettings).TryGetValue(sKey, out pValue))
        {
            return (T)pValue;
        }
        PdfDocument pPdf = Bag(pSettings).TryGetValue("Document", out pValue) ? (PdfDocument)pValue : null;
        int iVersion = pPdf == null || !pSettings.IsEncrypted ? 0 : pPdf.SecurityHandler.Elements.GetInteger("/V");
        object pResult = sKey == "EncAlgorithm"
            ? (iVersion >= 4 ? PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES : PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_RC4)
            : (object)(iVersion == 1 ? PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_40 : PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_128);
        return (T)pResult;
    }

    internal static ISecurityInfo* SecurityInfo(IDocument* pDoc)
    {
        PdfDocument pPdf = Obj<PdfDocument>(pDoc);
        Bag(pPdf.SecuritySettings)["Document"] = pPdf;
        return Ptr<ISecurityInfo>(pPdf.SecuritySettings);
    }

    internal static PDF_Version GetVersion(IDocumentInfo* pInfo)
    {
        int iVersion = DocumentOf(Obj<PdfDictionary>(pInfo)).Version;
        return new PDF_Version { eVersion = (PDF_VERSION_GEN)((iVersion / 10) << 16 | (iVersion % 10) << 12) };
    }

    internal static void SetVersion(IDocumentInfo* pInfo, PDF_Version sVersion)
    {
        int iGen = (int)sVersion.eVersion;
        DocumentOf(Obj<PdfDictionary>(pInfo)).Version = (iGen >> 16) * 10 + ((iGen >> 12) & 15);
    }

    internal static string GetJScript(IDocument* pDoc)
    {
        return string.Join("\n", TreeNames(Walk(Obj(pDoc), "/Names/JavaScript/X", false, out _)).Select(Deref).OfType<PdfDictionary>().Select(a => Text(a.Elements["/JS"])));
    }

    internal static void SetJScript(IDocument* pDoc, string sScript)
    {
        PdfDictionary pAction = new PdfDictionary();
        pAction.Elements.SetName("/S", "/JavaScript");
        pAction.Elements["/JS"] = ToPdf(sScript);
        PdfArray pNames = new PdfArray();
        pNames.Elements.Add(new PdfString("SX_PDF_LIB"));
        pNames.Elements.Add(pAction);
        Walk(Obj(pDoc), "/Names/JavaScript/Names", true, out string sLast).Elements[sLast] = pNames;
    }

    // The handle of a document's page, as IDrawing.Export takes it.
    internal static IntPtr GetHandle(IDocument* pDoc, ulong iNum)
    {
        return (IntPtr)Ptr<IPage>(At(Obj<PdfDocument>(pDoc).Pages, iNum));
    }
}
