/*
 * Builds native-side wrappers through which the engine calls back into managed streams, progress
 * sinks, text parsers and signers, plus the handle for the loaded engine and the library's
 * exception type. Each wrapper is allocated with Module1.@new, zeroed, and given a root at a fixed
 * offset that ties it to the managed object. The matching Free releases that root before deleting
 * the memory. Progress wrappers are meant to live for one engine call through Run, while stream
 * wrappers are handed to the engine, which releases them.
 */
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    // The engine's view of a System.IO.Stream (an IStream): +0 vtable, +4 reference counting on,
    // +8 reference count, +12 the stream's root. The engine reads and writes it through
    // Module1.StreamRead / StreamWrite and releases it when it is done.
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe struct CIStreamWrapper
    {
        /// <summary>
        /// Zeroing first means the reference count at +8 starts from 0. StreamAddRef runs last,
        /// after the vtable and the root at +12 are in place.
        /// </summary>
        internal static CIStreamWrapper* Create(System.IO.Stream pStream)
        {
            CIStreamWrapper* pWrapper = (CIStreamWrapper*)Module1.@new((uint)sizeof(CIStreamWrapper));
            *pWrapper = default(CIStreamWrapper);
            Module1.InitStream((IStream*)pWrapper);
            Module1.SetStreamRootTarget(Module1.CreateStreamRoot((StreamRoot*)((nint)pWrapper + 12)), pStream);
            Module1.EnableRefCounting(pWrapper);
            Module1.StreamAddRef(pWrapper);
            return pWrapper;
        }
    }

    // IProgress as the engine calls it: +0 vtable, +4 the root of the caller's IProgress.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct CNPDFProgressWrapper
    {
        internal static CNPDFProgressWrapper* Create(IProgress pProg)
        {
            // A null IProgress gives a null wrapper instead of a wrapper with an empty root, and
            // Free accepts that null.
            if (pProg == null)
            {
                return null;
            }
            CNPDFProgressWrapper* pWrapper = (CNPDFProgressWrapper*)Module1.@new((uint)sizeof(CNPDFProgressWrapper));
            *pWrapper = default(CNPDFProgressWrapper);
            Module1.CreateProgressRoot((ProgressRoot*)((nint)pWrapper + 4), pProg);
            return pWrapper;
        }

        internal static void Free(CNPDFProgressWrapper* pWrapper)
        {
            if (pWrapper != null)
            {
                Module1.FreeProgressRoot((ProgressRoot*)((nint)pWrapper + 4));
                Module1.delete(pWrapper);
            }
        }

        internal delegate ulong Call(CNPDFProgressWrapper* pProgress);

        /// <summary>
        /// The finally block frees the wrapper even when pCall throws. With a null pProg, pCall
        /// receives null.
        /// </summary>
        internal static ulong Run(IProgress pProg, Call pCall)
        {
            CNPDFProgressWrapper* pProgress = Create(pProg);
            try
            {
                return pCall(pProgress);
            }
            finally
            {
                Free(pProgress);
            }
        }

        internal delegate void Step(CNPDFProgressWrapper* pProgress);

        /// <summary>
        /// Adapts a void step to the Call form by returning 0.
        /// </summary>
        internal static void Run(IProgress pProg, Step pStep) => Run(pProg, p => { pStep(p); return 0; });
    }

    // IPlainText as the engine calls it: +0 vtable, +4 the root of the caller's parser.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct CNPDFPlainTextWrapper
    {
        internal static CNPDFPlainTextWrapper* Create(IPlainText pParser)
        {
            CNPDFPlainTextWrapper* pWrapper = (CNPDFPlainTextWrapper*)Module1.@new((uint)sizeof(CNPDFPlainTextWrapper));
            *pWrapper = default(CNPDFPlainTextWrapper);
            Module1.CreatePlainTextRoot((PlainTextRoot*)((nint)pWrapper + 4), pParser);
            return pWrapper;
        }

        /// <summary>
        /// Unlike the progress and signature versions this has no null check, so it needs a wrapper
        /// from Create.
        /// </summary>
        internal static void Free(CNPDFPlainTextWrapper* pWrapper)
        {
            Module1.FreePlainTextRoot((PlainTextRoot*)((nint)pWrapper + 4));
            Module1.delete(pWrapper);
        }
    }

    // ISignature as the engine calls it: +0 vtable, +4 the root of the caller's ISignature.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct CNPDFSignatureWrapper
    {
        internal static CNPDFSignatureWrapper* Create(ISignature pSign)
        {
            if (pSign == null)
            {
                return null;
            }
            CNPDFSignatureWrapper* pWrapper = (CNPDFSignatureWrapper*)Module1.@new((uint)sizeof(CNPDFSignatureWrapper));
            *pWrapper = default(CNPDFSignatureWrapper);
            Module1.CreateSignatureRoot((SignatureRoot*)((nint)pWrapper + 4), pSign);
            return pWrapper;
        }

        internal static void Free(CNPDFSignatureWrapper* pWrapper)
        {
            if (pWrapper != null)
            {
                // The signature root at +4 is released as a GCHandle read from that slot, not
                // through a FreeSignatureRoot call.
                nint handlePtr = new System.IntPtr(*(int*)((nint)pWrapper + 4));
                ((GCHandle)handlePtr).Free();
                Module1.delete(pWrapper);
            }
        }
    }

    // The loaded engine: +0 its module handle, +8 the engine's library object.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct CNPDFLibrary
    {
        internal static CNPDFLibrary* Create()
        {
            // InitLibrary prepares the module part at +0. The engine opened afterwards is stored
            // at +8, where every accessor below reads it.
            CNPDFLibrary* pLib = Module1.InitLibrary((CNPDFLibrary*)Module1.@new((uint)sizeof(CNPDFLibrary)));
            *(SX_PDF_LIB.IPDFLibrary**)((nint)pLib + 8) = SX_PDF_LIB.Engine.OpenLibrary();
            return pLib;
        }

        internal static SX_PDF_LIB.IPDFLibrary* GetEngine(CNPDFLibrary* pLib)
        {
            return *(SX_PDF_LIB.IPDFLibrary**)((nint)pLib + 8);
        }

        internal static SX_PDF_LIB.IDocuments* GetDocuments(CNPDFLibrary* pLib)
        {
            // The same engine pointer is reinterpreted; no separate lookup is made.
            return (SX_PDF_LIB.IDocuments*)GetEngine(pLib);
        }

        internal static SX_PDF_LIB.RichEdit.IRichEdit* GetRichEdit(CNPDFLibrary* pLib)
        {
            return SX_PDF_LIB.Engine.GetRichEdit(GetEngine(pLib));
        }

        internal static void Close(CNPDFLibrary* pLib)
        {
            // Close works through the pointer at +8, so it has to run before Free, which deletes
            // the struct.
            SX_PDF_LIB.Engine.CloseLibrary(GetEngine(pLib));
        }

        internal static void Free(ref CNPDFLibrary* pLib)
        {
            // Taking the pointer by ref lets Free null the caller's copy.
            Module1.DeleteLibrary(pLib, 1u);
            pLib = null;
        }
    }

    public class PDFException : System.Exception
    {
        /// <summary>
        /// Lets callers tell failures apart by category without parsing the message.
        /// </summary>
        public PDFExceptionType Type { get; }

        public PDFException(PDFExceptionType eType, string sMessage)
            : base(sMessage)
        {
            Type = eType;
        }
    }
}
