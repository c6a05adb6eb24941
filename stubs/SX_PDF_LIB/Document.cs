// Stand-in for the native engine SX_PDF_LIB: the library, its documents, load and save.
// PDF work is handed on to PDFsharp; fonts come from the TTF files under /usr/share/fonts and the
// resource directory that IDocuments.SetResDirectory names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

internal sealed class Library
{
    internal readonly List<IntPtr> Docs = new List<IntPtr>();
    internal object RichEdit;
}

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
    private static readonly Encoding s_Latin = Encoding.GetEncoding(28591);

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

    internal static void Load(IDocument* pDoc, string sPath, CIStreamWrapper* pStream, string sPass, PasswordRoot* pPass, CNPDFProgressWrapper* pProg)
    {
        byte[] data = sPath != null ? ReadFile(sPath) : ReadAll(pStream);
        Progress(pProg, 0);
        string sHead = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 1024));
        if (!sHead.Contains("%PDF-"))
        {
            throw Fail(PDFExceptionType.PDF_BADFORMAT, "the data is not a PDF document");
        }
        // The caller's IPassword is asked once; a document opened with its user password only is
        // opened read-only (PDFsharp asks again for the owner password to modify it).
        bool bAsked = false;
        string sGiven = sPass ?? "";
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
            pNew = PdfReader.Open(new MemoryStream(data), sPass, PdfDocumentOpenMode.Modify, pProvider, null)
                ?? PdfReader.Open(new MemoryStream(data), sGiven, PdfDocumentOpenMode.Import, null);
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
        int iRevision = pNew.SecurityHandler.Elements.GetInteger("/R");
        Bag(pNew.SecuritySettings)["Encryption"] = iRevision > 0;
        if (!pNew.IsReadOnly && iRevision is > 0 and < 5)
        {
            // PDFsharp drops the passwords: the user password is /O decrypted (RC4 again) with the owner password.
            Call(pNew.SecurityHandler, "PrepareForReading");
            object pEncryption = Call(pNew.SecurityHandler, "GetEncryption");
            string sPadded = s_Latin.GetString((byte[])Call(pEncryption, "ComputeOwnerValue", s_Latin.GetBytes(pNew.SecurityHandler.Elements.GetString("/O")), Call(pEncryption, "PadPassword", sGiven)));
            Bag(pNew.SecuritySettings)["UserPassword"] = sPadded.Substring(0, Enumerable.Range(0, 33).First(i => s_Latin.GetString((byte[])Call(pEncryption, "PadPassword", sPadded.Substring(0, i))) == sPadded));
            Bag(pNew.SecuritySettings)["OwnerPassword"] = sGiven;
            pNew.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
        }
        Retarget(pDoc, pNew);
        Progress(pProg, 100);
    }

    internal static void Save(IDocument* pDoc, string sPath, CIStreamWrapper* pStream, CNPDFProgressWrapper* pProg, CNPDFSignatureWrapper* pSign, bool bPDFA)
    {
        byte[] data = Save(pDoc, pProg, pSign, bPDFA);
        if (pStream != null)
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

    private static byte[] Save(IDocument* pDoc, CNPDFProgressWrapper* pProg, CNPDFSignatureWrapper* pSign, bool bPDFA)
    {
        PdfDocument pPdf = Obj<PdfDocument>(pDoc);
        if (pPdf.IsReadOnly)
        {
            throw Fail(PDFExceptionType.PDF_DENIEDPERM, "the document is read-only");
        }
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
        pPdf.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => bCompressed && d.Stream != null).ToList().ForEach(d => d.Stream.Zip());
        ISecurityInfo* pInfo = SecurityInfo(pDoc);
        bool bAccessible = Security<bool>(pInfo, "PermExtract_Accessibility");
        ApplySecurity(pPdf, pInfo);
        if (bPDFA || pPdf.IsPdfA)
        {
            pPdf.Internals.Catalog.Elements.Remove("/OutputIntents");
            pPdf.Internals.Catalog.Elements.Remove("/ViewerPreferences");
            pPdf.SetPdfA();
        }
        PdfDictionary pMeta = pPdf.Internals.Catalog.Elements.GetDictionary("/Metadata");
        pPdf.Internals.Catalog.Elements.Remove("/Metadata");
        // PDFsharp has prepared the document with XMP of its own and the accessibility permission on: undone.
        byte[] data = SaveCopy(pPdf, () =>
        {
            PdfDictionary pXmp = pPdf.Internals.Catalog.Elements.GetDictionary("/Metadata");
            if (!bPDFA && pMeta != null && (pMeta is not PdfMetadata || Bag(pMeta).ContainsKey("Kept")))
            {
                pXmp.Stream.Value = pMeta.Stream.UnfilteredValue;
                Bag(pXmp)["Kept"] = true;
            }
            pXmp.Stream.Value = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(pXmp.Stream.Value).Replace("conformance>A", "conformance>" + "AB"[(int)Get<PDF_A_OPTIONS>(pDoc, "PDFAOptions")]));
            if (!bAccessible && pPdf.SecuritySettings.IsEncrypted)
            {
                PdfDictionary.DictionaryElements pEncrypt = pPdf.SecurityHandler.Elements;
                pEncrypt.SetInteger("/P", pEncrypt.GetInteger("/P") & ~0x200);
                pEncrypt.SetString("/U", s_Latin.GetString((byte[])Call(Call(pPdf.SecurityHandler, "GetEncryption"), "ComputeUserValue", s_Latin.GetBytes(pPdf.Internals.FirstDocumentID), Call(pPdf.SecurityHandler, "get_UserPassword"), s_Latin.GetBytes(pEncrypt.GetString("/O")), (uint)pEncrypt.GetInteger("/P"))));
            }
        });
        pPdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
        Progress(pProg, 100);
        return data;
    }

    internal static IEnumerable<PdfDictionary> SignatureFields(PdfDocument pPdf)
    {
        return Terminals(Walk(pPdf, "/AcroForm/Fields", false, out string sLast)?.Elements[sLast]).Where(f => Text(Inherited(f, "/FT")) == "Sig");
    }

    private static void ApplySecurity(PdfDocument pPdf, ISecurityInfo* pInfo)
    {
        pPdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
        string sUser = Get<string>(pInfo, "UserPassword");
        string sOwner = Get<string>(pInfo, "OwnerPassword");
        if (!Get<bool>(pInfo, "Encryption") || sUser == null && sOwner == null)
        {
            return;
        }
        pPdf.SecuritySettings.UserPassword = sUser ?? "";
        pPdf.SecuritySettings.OwnerPassword = string.IsNullOrEmpty(sOwner) ? sUser ?? "" : sOwner;
        if (Security<PDF_ENCRYPTION_ALGORITHM>(pInfo, "EncAlgorithm") == PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES)
        {
            pPdf.SecurityHandler.SetEncryptionToV4UsingAES(true);
        }
        else if (Security<PDF_ENCRYPTION_KEY>(pInfo, "EncKeyLength") == PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_40)
        {
            pPdf.SecurityHandler.SetEncryptionToV1();
        }
        else
        {
            pPdf.SecurityHandler.SetEncryptionToV2With128Bits();
        }
    }

    internal static T Security<T>(ISecurityInfo* pInfo, string sKey)
    {
        Dictionary<string, object> pBag = Bag(Obj(pInfo));
        if (pBag.TryGetValue(sKey, out object pValue))
        {
            return (T)pValue;
        }
        PdfDictionary.DictionaryElements pEncrypt = ((PdfDocument)pBag["Document"]).SecurityHandler.Elements;
        int iVersion = pEncrypt.GetInteger("/V");
        return (T)(sKey == "EncAlgorithm"
            ? (iVersion >= 4 ? PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES : PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_RC4)
            : sKey == "EncKeyLength" ? (object)(iVersion == 1 || pEncrypt.GetInteger("/Length") == 40 ? PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_40 : PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_128)
            : pEncrypt["/P"] == null || (pEncrypt.GetInteger("/P") & 0x200) != 0);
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

    internal static IntPtr GetHandle(IDocument* pDoc, ulong iNum)
    {
        return (IntPtr)Ptr<IPage>(At(Obj<PdfDocument>(pDoc).Pages, iNum));
    }
}
