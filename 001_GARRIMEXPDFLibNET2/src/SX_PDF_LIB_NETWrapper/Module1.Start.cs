/*
 * Holds the wrapper assembly's startup and shutdown flags and exit lists, along with small release
 * helpers for a loaded native library, a GDI+ image and a pinned lock object. Default-domain
 * initialisation sets up the exit list and then raises the flags, and uninitialisation runs that
 * list and lowers them. Exit lists keep their bounds in encoded form and are decoded before the
 * callbacks run in reverse order. It also declares fixed-size opaque structs used as storage
 * behind pointers, and member-less enums.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static bool initializedPerProcess;
    internal static bool initializedNative;
    internal static bool initializedNativeFromCCTOR;
    internal static int domainCount;
    internal static uint __exit_list_size_m;
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;

    [DllImport("kernel32", SetLastError = true)]
    public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

    /// <summary>
    /// The handle at offset 0 is cleared whether or not FreeLibrary ran, and FreeLibrary's result
    /// is ignored.
    /// </summary>
    internal static unsafe void FreeModuleHandle(LibraryModule* self)
    {
        if (IsModuleLoaded(self))
        {
            FreeLibrary(GetModuleHandleValue(self));
        }
        *(HINSTANCE__**)self = null;
    }

    internal static unsafe void DestroyImage(Gdiplus.Image* self)
    {
        // The GpImage pointer lives at offset 4 of the Image. The status GdipDisposeImage returns
        // is stored back on the image.
        ImageSetStatus(self, GdipDisposeImage(*(Gdiplus.GpImage**)((nint)self + 4)));
    }

    internal static bool HasPerProcess()
    {
        return perProcessState != CrtImplementationDetails.Progress.State.Uninitialized;
    }

    internal static bool HasNative()
    {
        return nativeState != CrtImplementationDetails.Progress.State.Uninitialized;
    }

    internal static void DefaultDomainInitialize()
    {
        // The exit list is set up before the flags claim the domain is initialised.
        _initatexit_m();
        initializedPerProcess = initializedNative = isDefaultDomain = true;
    }

    internal static void DefaultDomainUninitialize()
    {
        _exit_callback();
        initializedPerProcess = initializedNative = false;
    }

    internal static unsafe void InitializePerAppDomain(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // The order is: app-domain exit list, then the domainInitialized mark, then native
        // initialisation only if still needed, and finally unload-event registration.
        _initatexit_app_domain();
        domainInitialized = 1;
        if (NeedsNativeInitialization())
        {
            InitializeDefaultDomain(languageSupport);
        }
        RegisterUnloadEvents(languageSupport);
    }

    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, __onexitend_app_domain);
    }

    internal static unsafe void _exit_callback()
    {
        RunExitList(ref __onexitbegin_m, __onexitend_m);
    }

    /// <summary>
    /// Callbacks run from the last entry back to the first, so entries A, B, C run as C, B, A. Then
    /// the block is freed and the caller's begin pointer is nulled. A null begin does nothing, so a
    /// second run is harmless. The block must come from an allocation that Marshal.FreeHGlobal can
    /// free.
    /// </summary>
    private static unsafe void RunExitList(ref delegate*<void>* pBegin, delegate*<void>* pEnd)
    {
        if (pBegin != null)
        {
            delegate*<void>* pFirst = (delegate*<void>*)_decode_pointer(pBegin);
            for (delegate*<void>* pLast = (delegate*<void>*)_decode_pointer(pEnd) - 1; pLast >= pFirst; pLast--)
            {
                (*pLast)();
            }
            Marshal.FreeHGlobal((System.IntPtr)pFirst);
            pBegin = null;
        }
    }

    internal static unsafe void SetLockHandle(object lockObject)
    {
        // The normal GCHandle keeps the lock object alive until FreeLockHandle runs.
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(lockObject)).ToPointer();
    }

    internal static unsafe void FreeLockHandle()
    {
        // This must be paired with one earlier SetLockHandle. GCHandle.FromIntPtr on a zero
        // pointer throws InvalidOperationException.
        GCHandle.FromIntPtr(new System.IntPtr(lockHandle)).Free();
        lockHandle = null;
    }
}

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

/// <summary>
/// These structs are defined only by their 8-byte size and serve as storage addressed through
/// pointers; for example, StreamRoot sits at offset 12 of CIStreamWrapper.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct StreamRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PlainTextRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct SignatureRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PasswordRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ProgressRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct MessageRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct LibraryModule { }

namespace CrtImplementationDetails
{
    internal class Progress
    {
        internal enum State
        {
            Uninitialized,
            Started,
            Completed
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct LanguageSupport { }

    internal class ThisModule { }
}

namespace EngineCall
{
    /// <summary>
    /// These enums have no members.
    /// </summary>
    internal enum Converter { } internal enum Printer { } internal enum ActionHide { } internal enum ActionLaunch { } internal enum ActionResetForm { }
    internal enum ActionSound { } internal enum ActionUri { } internal enum Annotation { } internal enum Watermark { } internal enum ButtonInfo { }
    internal enum ChoiceInfoItem { } internal enum ChoiceInfo { } internal enum TextInfo { } internal enum LinkDest { } internal enum Line { }
    internal enum Square { } internal enum Circle { } internal enum Polygon { } internal enum PolyLine { } internal enum FreeText { }
    internal enum FieldItem { } internal enum FormFields { } internal enum Pages { } internal enum SecurityInfo { } internal enum EmbFiles { }
    internal enum LayerGroup { } internal enum FontItem { } internal enum Document { }
}
