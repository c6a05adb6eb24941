internal partial class Module1 {
    /// <summary>
    /// Each static field here is marked FixedAddressValueType, so it keeps one address for its
    /// whole lifetime and a raw pointer to it stays valid. domainUninitialized is a 0/1 flag.
    /// DomainUnload swaps in 1 with Interlocked.Exchange and goes on only when the old value was 0,
    /// so its unload work runs at most once however often the event fires. ResetDomainUninitialized
    /// puts it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainUninitialized;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State vtablesState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State nativeState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainInitialized;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State perProcessState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State perAppDomainState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);
    /// <summary>
    /// Releases a GDI object handle; returns nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdi32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DeleteObject(void* p0);
    /// <summary>
    /// This group of C runtime exception helpers is declared here for native exception
    /// registration, filtering and rethrow detection. None of them is called from the managed
    /// methods shown in this class.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// This family of *Call externs has no DllImport. Each one pairs a native SX_PDF_LIB interface
    /// pointer with a value of the matching EngineCall type and returns an int. PreserveSig means
    /// that int comes back as a plain return value and is never turned into an exception.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ConverterCall(SX_PDF_LIB.IPDFConverter* p0, EngineCall.Converter p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PrinterCall(SX_PDF_LIB.IPDFPrinter* p0, EngineCall.Printer p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipReleaseDC(Gdiplus.GpGraphics* p0, HDC__* p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetDC(Gdiplus.GpGraphics* p0, HDC__** p1);
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ActionHideCall(SX_PDF_LIB.IActionHide* p0, EngineCall.ActionHide p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ActionLaunchCall(SX_PDF_LIB.IActionLaunch* p0, EngineCall.ActionLaunch p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ActionResetFormCall(SX_PDF_LIB.IActionResetForm* p0, EngineCall.ActionResetForm p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ActionSoundCall(SX_PDF_LIB.IActionSound* p0, EngineCall.ActionSound p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ActionUriCall(SX_PDF_LIB.IActionURI* p0, EngineCall.ActionUri p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int AnnotationCall(SX_PDF_LIB.IAnnotation* p0, EngineCall.Annotation p1);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WatermarkCall(SX_PDF_LIB.IWatermark* p0, EngineCall.Watermark p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ButtonInfoCall(SX_PDF_LIB.IButtonInfo* p0, EngineCall.ButtonInfo p1);
    /// <summary>
    /// Unlike its neighbours, this call takes a third uint argument besides the interface pointer
    /// and the EngineCall value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ChoiceInfoItemCall(SX_PDF_LIB.IChoiceInfo* p0, EngineCall.ChoiceInfoItem p1, uint p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ChoiceInfoCall(SX_PDF_LIB.IChoiceInfo* p0, EngineCall.ChoiceInfo p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TextInfoCall(SX_PDF_LIB.ITextInfo* p0, EngineCall.TextInfo p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int LinkDestCall(SX_PDF_LIB.ILinkDest* p0, EngineCall.LinkDest p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int LineCall(SX_PDF_LIB.ILine* p0, EngineCall.Line p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SquareCall(SX_PDF_LIB.ISquare* p0, EngineCall.Square p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CircleCall(SX_PDF_LIB.ICircle* p0, EngineCall.Circle p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PolygonCall(SX_PDF_LIB.IPolygon* p0, EngineCall.Polygon p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PolyLineCall(SX_PDF_LIB.IPolyLine* p0, EngineCall.PolyLine p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FreeTextCall(SX_PDF_LIB.IFreeText* p0, EngineCall.FreeText p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FieldItemCall(SX_PDF_LIB.IFieldItem* p0, EngineCall.FieldItem p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FormFieldsCall(SX_PDF_LIB.IFormFields* p0, EngineCall.FormFields p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PagesCall(SX_PDF_LIB.IPages* p0, EngineCall.Pages p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SecurityInfoCall(SX_PDF_LIB.ISecurityInfo* p0, EngineCall.SecurityInfo p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int EmbFilesCall(SX_PDF_LIB.IEmbFiles* p0, EngineCall.EmbFiles p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int LayerGroupCall(SX_PDF_LIB.ILayerGroup* p0, EngineCall.LayerGroup p1);
    /// <summary>
    /// Takes a pointer to a null-terminated UTF-16 path and returns the module handle, or null on
    /// failure. The result fits the LibraryModule slot that SetModuleHandle manages.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FontItemCall(SX_PDF_LIB.IFontItem* p0, EngineCall.FontItem p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DocumentCall(SX_PDF_LIB.IDocument* p0, EngineCall.Document p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipDeleteGraphics(Gdiplus.GpGraphics* p0);
    /// <summary>
    /// GdipAlloc and GdipFree form a pair: memory from GdiplusAlloc must be freed with GdiplusFree
    /// or GdiplusFreeImage, as DeleteGraphics does, and not with the C runtime free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* GdipAlloc(uint p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void GdipFree(void* p0);
    /// <summary>
    /// Creates a native GDI+ graphics object for a device context and writes it through the out
    /// pointer; returns a GDI+ status where 0 means success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreateFromHDC(HDC__* p0, Gdiplus.GpGraphics** p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipDeleteMatrix(Gdiplus.Matrix* p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreateMatrix(Gdiplus.Matrix** p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipDeletePath(Gdiplus.GpPath* p0);
    /// <summary>
    /// Builds a path from parallel arrays, one PointF and one type byte per point, using count
    /// entries and the given fill mode, and writes the new path through the last argument.
    /// CreatePathFromPoints passes its own first slot as that out pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreatePath2(Gdiplus.PointF* p0, byte* p1, int p2, int p3, Gdiplus.GpPath** p4);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipAddPathPath(Gdiplus.GpPath* p0, Gdiplus.GpPath* p1, int p2);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipResetPath(Gdiplus.GpPath* p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetPathFillMode(Gdiplus.GpPath* p0, int* p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetPointCount(Gdiplus.GpPath* p0, int* p1);
    /// <summary>
    /// NativeArrayAlloc and NativeArrayFree (below) are malloc and free under other names.
    /// DestroyPathData releases the PathData arrays through NativeArrayFree, so those arrays must
    /// come from the C runtime heap.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* NativeArrayAlloc(uint p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetPathData(Gdiplus.GpPath* p0, Gdiplus.PathData* p1);
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void NativeArrayFree(void* p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCloneImage(Gdiplus.GpImage* p0, Gdiplus.GpImage** p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipDisposeImage(Gdiplus.GpImage* p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreateBitmapFromStreamICM(IStream* p0, Gdiplus.GpBitmap** p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreateBitmapFromStream(IStream* p0, Gdiplus.GpBitmap** p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipSaveImageToStream(Gdiplus.GpImage* p0, IStream* p1, _GUID* p2, Gdiplus.EncoderParameters* p3);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(void* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int wcscmp(char* p0, char* p1);
    /// <summary>
    /// GDI+ encoder listing takes two calls: GetImageEncodersSize first reports how many encoders
    /// there are and how many bytes they need, then this call fills a buffer of exactly that size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetImageEncoders(uint p0, uint p1, Gdiplus.ImageCodecInfo* p2);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(uint p0);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetImageEncodersSize(uint* p0, uint* p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipSetMatrixElements(Gdiplus.Matrix* p0, float p1, float p2, float p3, float p4, float p5, float p6);
    /// <summary>
    /// Writes the six matrix elements into the float buffer, so the caller must supply room for six
    /// floats.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipGetMatrixElements(Gdiplus.Matrix* p0, float* p1);
    [System.Runtime.InteropServices.DllImport("gdiplus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GdipCreatePath(int p0, Gdiplus.GpPath** p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);
    /// <summary>
    /// These msvcm90 helpers raise managed exceptions for module load and cleanup failures.
    /// Initialize passes the current stage message from the MessageRoot to
    /// ThrowModuleLoadException.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0, System.Exception p1);
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0);
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedException();
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowCleanupException(System.Exception p0, System.Exception p1);
    /// <summary>
    /// Registers an EventHandler to run when the module is torn down; RegisterUnloadEvents passes
    /// DomainUnload here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(System.EventHandler p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    /// <summary>
    /// _encode_pointer and _decode_pointer are inverses. The exit-list pointers are stored encoded,
    /// so every read must decode them first. _encoded_null gives the encoded form of null for
    /// comparisons.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();
    /// <summary>
    /// The wrapper keeps its StreamRoot at byte offset 12, after the reference-count flag at 4 and
    /// the count at 8. This frees only the GC handle inside it; the wrapper's own memory is
    /// released by DeleteStreamWrapper when flag bit 1 is set.
    /// </summary>
    internal static unsafe void DestroyStreamWrapper(SX_PDF_LIB_NET.CIStreamWrapper* self) {
        FreeStreamRoot((StreamRoot*)((nint)self + 12));
    }
    /// <summary>
    /// The handle value sits in the root's first four bytes and is read as a 32-bit int, converted
    /// back to a GCHandle and freed, so the managed target can then be collected. The slot is set
    /// to 0 afterwards, and a later Get on this root would convert a zero value, so each
    /// CreateStreamRoot must be matched by exactly one free.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStreamRoot(StreamRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// The Graphics object keeps its native GpGraphics pointer in its first slot. The release
    /// status goes through GraphicsSetStatus, so a failure is both returned and remembered on the
    /// object.
    /// </summary>
    internal static unsafe void GraphicsReleaseHdc(Gdiplus.Graphics* self, HDC__* hdc) {
        GraphicsSetStatus(self, GdipReleaseDC(*(Gdiplus.GpGraphics**)self, hdc));
    }
    /// <summary>
    /// The status slot at offset 4 is only written on failure, which keeps an earlier error
    /// recorded. A call with status 0 returns 0 and leaves whatever was stored; a call with status
    /// 2 stores and returns 2. A later success never clears a recorded error.
    /// </summary>
    internal static unsafe int GraphicsSetStatus(Gdiplus.Graphics* self, int status) {
        if (status != 0) {
            *(int*)((nint)self + 4) = status;
        }
        return status;
    }
    /// <summary>
    /// Casts the CComCriticalSection to the RTL critical section at its start and deletes it. The
    /// method returns 0 whatever happens, so callers get no failure signal from here.
    /// </summary>
    internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* self) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    /// <summary>
    /// Writes nothing and only returns the pointer it was given, so the object is left exactly as
    /// the caller allocated it.
    /// </summary>
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* InitReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    /// <summary>
    /// Copies X (offset 0) and Y (offset 4) from point into self and returns self, so the call can
    /// be chained like an assignment.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.PointF* CopyPointF(Gdiplus.PointF* self, Gdiplus.PointF* point) {
        *(float*)self = *(float*)point;
        *(float*)((nint)self + 4) = *(float*)((nint)point + 4);
        return self;
    }
    /// <summary>
    /// Same rule as GraphicsSetStatus, but for a GraphicsPath, whose status slot is at offset 4
    /// next to the native path in slot 0. Only a nonzero status overwrites it.
    /// </summary>
    internal static unsafe int PathSetStatus(Gdiplus.GraphicsPath* self, int status) {
        if (status != 0) {
            *(int*)((nint)self + 4) = status;
        }
        return status;
    }
    /// <summary>
    /// GCHandle.Alloc with no type argument makes a Normal handle. It keeps target alive for as
    /// long as the handle exists, even though the native wrapper only stores the handle's numeric
    /// value in its first slot. FreePlainTextRoot must be called once to let the target be
    /// collected.
    /// </summary>
    internal static unsafe PlainTextRoot* CreatePlainTextRoot(PlainTextRoot* self, SX_PDF_LIB_NET.IPlainText target) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Releases the handle that CreatePlainTextRoot made and zeroes the slot, following the same
    /// one-free-per-create rule as FreeStreamRoot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePlainTextRoot(PlainTextRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Pins nothing; it allocates a Normal GC handle to the password callback object and stores the
    /// handle value in the root's first slot, keeping the object alive until FreePasswordRoot runs.
    /// </summary>
    internal static unsafe PasswordRoot* CreatePasswordRoot(PasswordRoot* self, SX_PDF_LIB_NET.IPassword target) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the password root's handle and zeroes its slot. This must happen exactly once for each
    /// CreatePasswordRoot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePasswordRoot(PasswordRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Turns the stored handle value back into a GCHandle and casts its target to IPassword. If the
    /// root was created with a null target, the result is null rather than an exception.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IPassword GetPassword(PasswordRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IPassword)handle.Target;
    }
    /// <summary>
    /// Reads the same handle as GetPassword and returns the same object; both forms are kept so
    /// either name can be used at call sites.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IPassword PasswordTarget(PasswordRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IPassword)handle.Target;
    }
    /// <summary>
    /// Ignores self and always returns the PDF_BADPASS value as an int, so every bad-password
    /// exception object maps to one code.
    /// </summary>
    internal static unsafe int BadPassErrorCode(SX_PDF_LIB.IExceptionBadPass* self) {
        return (int)SX_PDF_LIB_NET.PDFExceptionType.PDF_BADPASS;
    }
    /// <summary>
    /// Ignores self and always returns PDF_UNKNOWN, the code used for the generic PDF exception
    /// type.
    /// </summary>
    internal static unsafe int PdfErrorCode(SX_PDF_LIB.IExceptionPDF* self) {
        return (int)SX_PDF_LIB_NET.PDFExceptionType.PDF_UNKNOWN;
    }
    /// <summary>
    /// The callback target lives in a PlainTextRoot at offset 4 of the wrapper. If that target is
    /// null the method returns false without reading sText. Otherwise new string(char*) copies the
    /// null-terminated UTF-16 text up to its terminator, eInfo is cast to PDF_PLAIN_TEXT_INFO
    /// unchecked, and the managed NextSubString result is returned as-is.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool PlainTextNextSubString(SX_PDF_LIB_NET.CNPDFPlainTextWrapper* self, char* sText, int eInfo) {
        bool result;
        if (GetPlainText((PlainTextRoot*)((nint)self + 4)) != null) {
            result = PlainTextTarget((PlainTextRoot*)((nint)self + 4)).NextSubString(new string(sText), (SX_PDF_LIB_NET.PDF_PLAIN_TEXT_INFO)eInfo);
        } else {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Returns the handle's target as IPlainText, or null when the root was given a null target;
    /// PlainTextNextSubString uses that null to decide whether to forward.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IPlainText GetPlainText(PlainTextRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IPlainText)handle.Target;
    }
    /// <summary>
    /// Same lookup as GetPlainText, used for the actual forwarding call once the null check has
    /// passed.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IPlainText PlainTextTarget(PlainTextRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IPlainText)handle.Target;
    }
    /// <summary>
    /// Forwards the completion value to the managed IProgress.Status only when a target is attached
    /// through the ProgressRoot at offset 4 of the wrapper. With no target the call does nothing,
    /// and iComplete is passed through unchanged.
    /// </summary>
    internal static unsafe void ProgressStatus(SX_PDF_LIB_NET.CNPDFProgressWrapper* self, uint iComplete) {
        if (GetProgress((ProgressRoot*)((nint)self + 4)) != null) {
            ProgressTarget((ProgressRoot*)((nint)self + 4)).Status(iComplete);
        }
    }
    /// <summary>
    /// Allocates a Normal GC handle to the progress callback and stores its value in the root's
    /// first slot. This keeps the callback alive until FreeProgressRoot.
    /// </summary>
    internal static unsafe ProgressRoot* CreateProgressRoot(ProgressRoot* self, SX_PDF_LIB_NET.IProgress target) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the progress handle and zeroes the slot; it must be paired one-to-one with
    /// CreateProgressRoot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeProgressRoot(ProgressRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Returns the progress target, or null if none was attached; ProgressStatus uses the null
    /// result to skip the callback.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IProgress GetProgress(ProgressRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IProgress)handle.Target;
    }
    /// <summary>
    /// Same handle read as GetProgress, used when actually invoking Status.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.IProgress ProgressTarget(ProgressRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.IProgress)handle.Target;
    }
    /// <summary>
    /// The managed CFormControl is only built when an ISignature target is attached through the
    /// SignatureRoot at offset 4. The native form control pointer is cast to IAnnotation for
    /// CControlConstructor.Create. Whatever the managed SignatureConfirmation returns becomes the
    /// result, and false is returned when no target is attached.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SignatureConfirmation(SX_PDF_LIB_NET.CNPDFSignatureWrapper* self, SX_PDF_LIB.IFormControl* pControl) {
        bool result;
        SX_PDF_LIB_NET.CFormControl control = null;
        if (GetSignature((SignatureRoot*)((nint)self + 4)) != null) {
            control = SX_PDF_LIB_NET.CControlConstructor.Create((SX_PDF_LIB.IAnnotation*)pControl);
            result = SignatureTarget((SignatureRoot*)((nint)self + 4)).SignatureConfirmation(control);
        } else {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Returns the ISignature target, or null if none was set; SignatureConfirmation checks this
    /// before creating a control.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.ISignature GetSignature(SignatureRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.ISignature)handle.Target;
    }
    /// <summary>
    /// Same handle read as GetSignature, used for the forwarding call.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.ISignature SignatureTarget(SignatureRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (SX_PDF_LIB_NET.ISignature)handle.Target;
    }
    /// <summary>
    /// Ignores self and always returns PDF_BADPTR as an int.
    /// </summary>
    internal static unsafe int BadPtrErrorCode(SX_PDF_LIB.IExceptionBadPtr* self) {
        return (int)SX_PDF_LIB_NET.PDFExceptionType.PDF_BADPTR;
    }
    /// <summary>
    /// Construction runs through the interface chain IStream, ISequentialStream, IUnknown. None of
    /// these steps writes to the object, and each returns the pointer it was given.
    /// </summary>
    internal static unsafe IStream* InitStream(IStream* self) {
        InitSequentialStream((ISequentialStream*)self);
        return self;
    }
    internal static unsafe ISequentialStream* InitSequentialStream(ISequentialStream* self) {
        InitUnknown((IUnknown*)self);
        return self;
    }
    /// <summary>
    /// Sets the byte flag at offset 4. Until this runs, StreamAddRef and StreamRelease leave the
    /// count at offset 8 untouched and report 1, so the wrapper is never deleted by Release.
    /// </summary>
    internal static unsafe void EnableRefCounting(SX_PDF_LIB_NET.CIStreamWrapper* self) {
        *(sbyte*)((nint)self + 4) = 1;
    }
    /// <summary>
    /// Returns 1 for every interface id and never writes *ppvObject, so a caller must not read the
    /// out pointer after this call.
    /// </summary>
    internal static unsafe int StreamQueryInterface(SX_PDF_LIB_NET.CIStreamWrapper* self, _GUID* riid, void** ppvObject) {
        return 1;
    }
    /// <summary>
    /// With counting enabled, the int at offset 8 is incremented and the new value returned; for
    /// example a count of 2 becomes 3 and 3 is returned. With counting off, 1 is returned and
    /// nothing changes.
    /// </summary>
    internal static unsafe uint StreamAddRef(SX_PDF_LIB_NET.CIStreamWrapper* self) {
        uint result;
        if (*(byte*)((nint)self + 4) != 0) {
            *(int*)((nint)self + 8) = *(int*)((nint)self + 8) + 1;
            result = (uint)(*(int*)((nint)self + 8));
        } else {
            result = 1u;
        }
        return result;
    }
    /// <summary>
    /// With counting enabled, the count at offset 8 is decremented and copied into a local before
    /// any deletion. That way the return value never reads the freed wrapper. When it reaches 0,
    /// DeleteStreamWrapper runs with flag 1, which frees the GC handle and the wrapper memory.
    /// Example: a count of 1 becomes 0, the wrapper is freed, and 0 is returned. With counting off,
    /// 1 is returned and nothing is freed.
    /// </summary>
    internal static unsafe uint StreamRelease(SX_PDF_LIB_NET.CIStreamWrapper* self) {
        uint result;
        if (*(byte*)((nint)self + 4) != 0) {
            *(int*)((nint)self + 8) = *(int*)((nint)self + 8) - 1;
            uint count = (uint)(*(int*)((nint)self + 8));
            if (count == 0u) {
                DeleteStreamWrapper(self, 1u);
            }
            result = count;
        } else {
            result = 1u;
        }
        return result;
    }
    internal static unsafe void* DeleteStreamWrapper(SX_PDF_LIB_NET.CIStreamWrapper* self, uint flags) {
        DestroyStreamWrapper(self);
        if ((flags & 1u) != 0u) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Reads through the managed Stream held in the StreamRoot at offset 12. A temporary managed
    /// buffer of cb bytes is filled, and only the bytes actually read are copied to pv. Stream.Read
    /// may return fewer than cb: with cb 4096 and 100 bytes left, 100 bytes are copied and *pcbRead
    /// becomes 100. At end of stream 0 is reported with a success result of 0.
    /// </summary>
    internal static unsafe int StreamRead(SX_PDF_LIB_NET.CIStreamWrapper* self, void* pv, uint cb, uint* pcbRead) {
        int hr;
        byte[] buffer = null;
        hr = 0;
        int bytesRead;
        try {
            // cb is cast to int, so a value above int.MaxValue becomes negative. Allocating the
            // array then throws, and the general catch below turns that into the failure code.
            buffer = new byte[(int)cb];
            // If the root has no stream target yet, GetStream returns null and the call throws;
            // that also ends in the general catch.
            bytesRead = GetStream((StreamRoot*)((nint)self + 12)).Read(buffer, 0, (int)cb);
            nint destination = new System.IntPtr(pv);
            // Copies exactly bytesRead bytes, so pv needs room for at most cb bytes and nothing
            // beyond bytesRead is written.
            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, destination, bytesRead);
            // pcbRead may be null, in which case the count is simply not reported.
            if (pcbRead != null) {
                *(int*)pcbRead = bytesRead;
            }
        } catch (System.ArgumentException) {
            // The catch clauses run from specific to general. ArgumentException and its subclasses
            // get one negative code, IOException another, and anything else a third. Every failure
            // returns a negative value, which COM callers treat as failure, and no exception
            // escapes into native code.
            hr = -2147287031;
        } catch (System.IO.IOException) {
            hr = -2147287035;
        } catch (System.Exception) {
            hr = -2147467259;
        }
        return hr;
    }
    /// <summary>
    /// Copies cb bytes from native memory at pv into a managed buffer and writes them all to the
    /// managed Stream at offset 12. Stream.Write either takes all bytes or throws, so on success
    /// *pcbWritten is set to the full cb.
    /// </summary>
    internal static unsafe int StreamWrite(SX_PDF_LIB_NET.CIStreamWrapper* self, void* pv, uint cb, uint* pcbWritten) {
        int hr;
        byte[] buffer = null;
        hr = 0;
        try {
            // The same int cast as in StreamRead applies: a cb above int.MaxValue fails at array
            // allocation and is reported through the general catch.
            buffer = new byte[(int)cb];
            nint source = new System.IntPtr(pv);
            System.Runtime.InteropServices.Marshal.Copy(source, buffer, 0, (int)cb);
            GetStream((StreamRoot*)((nint)self + 12)).Write(buffer, 0, (int)cb);
            if (pcbWritten != null) {
                *(int*)pcbWritten = (int)cb;
            }
        } catch (System.ArgumentException) {
            // Exceptions map to the same three negative codes as in StreamRead, keeping read and
            // write failures consistent for the native caller.
            hr = -2147287031;
        } catch (System.IO.IOException) {
            hr = -2147287035;
        } catch (System.Exception) {
            hr = -2147467259;
        }
        return hr;
    }
    /// <summary>
    /// CopyTo, Commit, Revert, LockRegion, UnlockRegion, Stat and Clone each return 1 without
    /// touching their arguments. No out parameter such as pstatstg or ppstm is written, so callers
    /// must not read them after these calls.
    /// </summary>
    internal static unsafe int StreamCopyTo(SX_PDF_LIB_NET.CIStreamWrapper* self, IStream* pstm, _ULARGE_INTEGER cb, _ULARGE_INTEGER* pcbRead, _ULARGE_INTEGER* pcbWritten) {
        return 1;
    }
    internal static unsafe int StreamCommit(SX_PDF_LIB_NET.CIStreamWrapper* self, uint grfCommitFlags) {
        return 1;
    }
    internal static unsafe int StreamRevert(SX_PDF_LIB_NET.CIStreamWrapper* self) {
        return 1;
    }
    internal static unsafe int StreamLockRegion(SX_PDF_LIB_NET.CIStreamWrapper* self, _ULARGE_INTEGER libOffset, _ULARGE_INTEGER cb, uint dwLockType) {
        return 1;
    }
    internal static unsafe int StreamUnlockRegion(SX_PDF_LIB_NET.CIStreamWrapper* self, _ULARGE_INTEGER libOffset, _ULARGE_INTEGER cb, uint dwLockType) {
        return 1;
    }
    internal static unsafe int StreamStat(SX_PDF_LIB_NET.CIStreamWrapper* self, tagSTATSTG* pstatstg, uint grfStatFlag) {
        return 1;
    }
    internal static unsafe int StreamClone(SX_PDF_LIB_NET.CIStreamWrapper* self, IStream** ppstm) {
        return 1;
    }
    /// <summary>
    /// Allocates a Normal GC handle with a null target and stores its value in the first slot. The
    /// stream is attached later through SetStreamRootTarget, so the order is create, set target,
    /// use, then FreeStreamRoot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StreamRoot* CreateStreamRoot(StreamRoot* self) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Replaces the handle's target in place, so the handle value already stored in native memory
    /// stays valid and no new handle is allocated. Passing null detaches the stream.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StreamRoot* SetStreamRootTarget(StreamRoot* self, System.IO.Stream stream) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = stream;
        return self;
    }
    /// <summary>
    /// Returns the attached Stream, or null before SetStreamRootTarget has run; StreamRead and
    /// StreamWrite rely on their catch blocks if it is null.
    /// </summary>
    internal static unsafe System.IO.Stream GetStream(StreamRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (System.IO.Stream)handle.Target;
    }
    /// <summary>
    /// Writes nothing; it is the last step of the stream interface chain and just returns self.
    /// </summary>
    internal static unsafe IUnknown* InitUnknown(IUnknown* self) {
        return self;
    }
    /// <summary>
    /// Starts the library with a null module handle in its first slot, so IsModuleLoaded reports
    /// false until SetModuleHandle stores a real one.
    /// </summary>
    internal static unsafe SX_PDF_LIB_NET.CNPDFLibrary* InitLibrary(SX_PDF_LIB_NET.CNPDFLibrary* self) {
        InitModuleHandle((LibraryModule*)self, null);
        return self;
    }
    /// <summary>
    /// Tears down the module handle slot through DestroyModuleHandle, which calls FreeModuleHandle
    /// on the stored handle.
    /// </summary>
    internal static unsafe void DestroyLibrary(SX_PDF_LIB_NET.CNPDFLibrary* self) {
        DestroyModuleHandle((LibraryModule*)self);
    }
    internal static unsafe void* DeleteLibrary(SX_PDF_LIB_NET.CNPDFLibrary* self, uint flags) {
        DestroyLibrary(self);
        if ((flags & 1u) != 0u) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Stores the handle as-is, without loading or freeing anything; a null handle marks the module
    /// as not loaded.
    /// </summary>
    internal static unsafe LibraryModule* InitModuleHandle(LibraryModule* self, HINSTANCE__* handle) {
        *(HINSTANCE__**)self = handle;
        return self;
    }
    internal static unsafe void DestroyModuleHandle(LibraryModule* self) {
        FreeModuleHandle(self);
    }
    internal static unsafe HINSTANCE__* GetModuleHandleValue(LibraryModule* self) {
        HINSTANCE__* handle = *(HINSTANCE__**)self;
        return handle;
    }
    /// <summary>
    /// The old value is compared as a 32-bit int with the new handle. FreeModuleHandle runs only
    /// when they differ, so setting the same handle twice keeps it loaded, while setting a new one
    /// releases the old one first. The new handle is then stored either way, including null.
    /// </summary>
    internal static unsafe void SetModuleHandle(LibraryModule* self, HINSTANCE__* handle) {
        if (!(*(int*)self == (nint)handle)) {
            FreeModuleHandle(self);
        }
        *(HINSTANCE__**)self = handle;
    }
    /// <summary>
    /// True when the handle slot is nonzero; it does not check that the handle still refers to a
    /// loaded module.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsModuleLoaded(LibraryModule* self) {
        return *(int*)self != 0;
    }
    /// <summary>
    /// Simple negation of IsModuleLoaded, so a null handle slot counts as not loaded.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsModuleNotLoaded(LibraryModule* self) {
        return !IsModuleLoaded(self);
    }
    /// <summary>
    /// Allocates a Normal GC handle to the signature callback and stores its value in the root's
    /// first slot, keeping the object alive while native code holds the wrapper.
    /// </summary>
    internal static unsafe SignatureRoot* CreateSignatureRoot(SignatureRoot* self, SX_PDF_LIB_NET.ISignature target) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Always deletes the native GDI+ graphics object. Only with flag bit 1 is the Graphics wrapper
    /// memory freed, through GdipFree, so flagged objects must have been allocated with
    /// GdiplusAlloc.
    /// </summary>
    internal static unsafe void* DeleteGraphics(Gdiplus.Graphics* self, uint flags) {
        DestroyGraphics(self);
        if ((flags & 1u) != 0u) {
            GdiplusFree(self);
        }
        return self;
    }
    /// <summary>
    /// Deletes the native graphics object held in the first slot; the status GDI+ returns is
    /// discarded.
    /// </summary>
    internal static unsafe void DestroyGraphics(Gdiplus.Graphics* self) {
        GdipDeleteGraphics(*(Gdiplus.GpGraphics**)self);
    }
    internal static unsafe void* GdiplusAlloc(uint in_size) {
        return GdipAlloc(in_size);
    }
    internal static unsafe void GdiplusFree(void* in_pVoid) {
        GdipFree(in_pVoid);
    }
    /// <summary>
    /// Overwrites the native pointer without deleting any earlier one, so a caller replacing a live
    /// graphics object must destroy the old one first.
    /// </summary>
    internal static unsafe void SetNativeGraphics(Gdiplus.Graphics* self, Gdiplus.GpGraphics* graphics) {
        *(Gdiplus.GpGraphics**)self = graphics;
    }
    /// <summary>
    /// Deletes the native matrix from the first slot and discards the returned status.
    /// </summary>
    internal static unsafe void DestroyMatrix(Gdiplus.Matrix* self) {
        GdipDeleteMatrix(*(Gdiplus.Matrix**)self);
    }
    /// <summary>
    /// Overwrites the native matrix pointer in slot 0 without deleting a previous one.
    /// </summary>
    internal static unsafe void SetNativeMatrix(Gdiplus.Matrix* self, Gdiplus.Matrix* nativeMatrix) {
        *(Gdiplus.Matrix**)self = nativeMatrix;
    }
    /// <summary>
    /// Builds a managed PointF from the native layout, X at offset 0 and Y at offset 4, by value
    /// copy.
    /// </summary>
    internal static unsafe System.Drawing.PointF ToDrawingPointF(Gdiplus.PointF* src) {
        System.Drawing.PointF point;
        point = default(System.Drawing.PointF);
        point.X = *(float*)src;
        point.Y = *(float*)((nint)src + 4);
        return point;
    }
    /// <summary>
    /// If either argument is null the method does nothing and reports nothing. Otherwise the six
    /// managed elements, in m11, m12, m21, m22, dx, dy order, are written to the native matrix. Any
    /// GDI+ failure is recorded in the matrix's status slot by SetMatrixElements, not returned
    /// here.
    /// </summary>
    internal static unsafe void CopyMatrix(System.Drawing.Drawing2D.Matrix src, Gdiplus.Matrix* dst) {
        if (src == null || dst == null) {
        } else {
            SetMatrixElements(dst, src.Elements[0], src.Elements[1], src.Elements[2], src.Elements[3], src.Elements[4], src.Elements[5]);
        }
    }
    /// <summary>
    /// Same lookup as GetStream, returning null when no stream is attached.
    /// </summary>
    internal static unsafe System.IO.Stream StreamRootTarget(StreamRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (System.IO.Stream)handle.Target;
    }
    /// <summary>
    /// Deletes the native path held in the first slot and discards the status.
    /// </summary>
    internal static unsafe void DestroyPath(Gdiplus.GraphicsPath* self) {
        GdipDeletePath(*(Gdiplus.GpPath**)self);
    }
    /// <summary>
    /// The native path slot is zeroed first, so it stays null if GdipCreatePath2 fails without
    /// writing it. The creation status is stored at offset 4 unconditionally, unlike PathSetStatus,
    /// so a fresh path starts with its real creation result, 0 on success. points and types must
    /// each hold count entries.
    /// </summary>
    internal static unsafe Gdiplus.GraphicsPath* CreatePathFromPoints(Gdiplus.GraphicsPath* self, Gdiplus.PointF* points, byte* types, int count, int fillMode) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = GdipCreatePath2(points, types, count, fillMode, (Gdiplus.GpPath**)self);
        return self;
    }
    /// <summary>
    /// A null addingPath is passed on to GDI+ as a null native path rather than being rejected
    /// here. connect is forwarded unchanged. Any nonzero status is recorded on this path as well as
    /// returned.
    /// </summary>
    internal static unsafe int AddPath(Gdiplus.GraphicsPath* self, Gdiplus.GraphicsPath* addingPath, int connect) {
        Gdiplus.GpPath* nativePath = null;
        if (addingPath != null) {
            nativePath = *(Gdiplus.GpPath**)addingPath;
        }
        return PathSetStatus(self, GdipAddPathPath(*(Gdiplus.GpPath**)self, nativePath, connect));
    }
    /// <summary>
    /// Clears the native path's contents; a failure status is stored on the object and returned.
    /// </summary>
    internal static unsafe int ResetPath(Gdiplus.GraphicsPath* self) {
        return PathSetStatus(self, GdipResetPath(*(Gdiplus.GpPath**)self));
    }
    /// <summary>
    /// PathData keeps a count at offset 0, a points array at offset 4 and a types array at offset
    /// 8. Each array is freed only when its slot is nonzero, so a freshly initialized PathData with
    /// no arrays is released without any free calls. The slots are not cleared afterwards.
    /// </summary>
    internal static unsafe void DestroyPathData(Gdiplus.PathData* self) {
        if (*(int*)((nint)self + 4) != 0) {
            NativeArrayFree(*(void**)((nint)self + 4));
        }
        if (*(int*)((nint)self + 8) != 0) {
            NativeArrayFree(*(void**)((nint)self + 8));
        }
    }
    /// <summary>
    /// Zeroes the count and both array slots, which is what lets DestroyPathData skip frees on a
    /// PathData that never received arrays.
    /// </summary>
    internal static unsafe Gdiplus.PathData* InitPathData(Gdiplus.PathData* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Treats the Bitmap pointer as an Image pointer and hands it to DestroyImage, so the Bitmap
    /// must begin with the Image layout.
    /// </summary>
    internal static unsafe void DestroyBitmap(Gdiplus.Bitmap* self) {
        DestroyImage((Gdiplus.Image*)self);
    }
    internal static unsafe void GdiplusFreeImage(void* in_pVoid) {
        GdipFree(in_pVoid);
    }
    /// <summary>
    /// An Image keeps its native pointer at offset 4 and its status at offset 8; this overwrites
    /// the pointer without disposing any previous one.
    /// </summary>
    internal static unsafe void SetNativeImage(Gdiplus.Image* self, Gdiplus.GpImage* nativeImage) {
        *(Gdiplus.GpImage**)((nint)self + 4) = nativeImage;
    }
    /// <summary>
    /// Records only nonzero statuses, at offset 8, so an earlier image error is kept across later
    /// successful calls.
    /// </summary>
    internal static unsafe int ImageSetStatus(Gdiplus.Image* self, int status) {
        if (status != 0) {
            *(int*)((nint)self + 8) = status;
        }
        return status;
    }
    /// <summary>
    /// Saves the native image at offset 4 to the COM stream using the given encoder class id and
    /// parameters. A failure is stored on the Image and returned.
    /// </summary>
    internal static unsafe int SaveImage(Gdiplus.Image* self, IStream* stream, _GUID* clsidEncoder, Gdiplus.EncoderParameters* encoderParams) {
        return ImageSetStatus(self, GdipSaveImageToStream(*(Gdiplus.GpImage**)((nint)self + 4), stream, clsidEncoder, encoderParams));
    }
    internal static unsafe int GetImageEncoders(uint numEncoders, uint size, Gdiplus.ImageCodecInfo* encoders) {
        return GdipGetImageEncoders(numEncoders, size, encoders);
    }
    internal static unsafe int GetImageEncodersSize(uint* numEncoders, uint* size) {
        return GdipGetImageEncodersSize(numEncoders, size);
    }
    /// <summary>
    /// The arguments map to the 2x3 affine matrix in m11, m12, m21, m22, dx, dy order, matching
    /// what CopyMatrix passes from the managed Elements array.
    /// </summary>
    internal static unsafe int SetMatrixElements(Gdiplus.Matrix* self, float m11, float m12, float m21, float m22, float dx, float dy) {
        return MatrixSetStatus(self, GdipSetMatrixElements(*(Gdiplus.Matrix**)self, m11, m12, m21, m22, dx, dy));
    }
    /// <summary>
    /// The matrix status lives at offset 4 and, as with the other SetStatus helpers, only a nonzero
    /// status overwrites it.
    /// </summary>
    internal static unsafe int MatrixSetStatus(Gdiplus.Matrix* self, int status) {
        if (status != 0) {
            *(int*)((nint)self + 4) = status;
        }
        return status;
    }
    /// <summary>
    /// elements must have room for six floats. A failure status is recorded on the matrix and
    /// returned.
    /// </summary>
    internal static unsafe int GetMatrixElements(Gdiplus.Matrix* self, float* elements) {
        return MatrixSetStatus(self, GdipGetMatrixElements(*(Gdiplus.Matrix**)self, elements));
    }
    /// <summary>
    /// Stores the ARGB value's bits as an int in the color's single slot; GetColorValue reverses
    /// the cast.
    /// </summary>
    internal static unsafe void SetColorValue(Gdiplus.Color* self, uint argb) {
        *(int*)self = (int)argb;
    }
    /// <summary>
    /// The initial int value -16777216 has the same bits as the uint 4278190080 that GetColorValue
    /// returns for a default-constructed color.
    /// </summary>
    internal static unsafe Gdiplus.Color* InitColor(Gdiplus.Color* self) {
        *(int*)self = -16777216;
        return self;
    }
    internal static unsafe uint GetColorValue(Gdiplus.Color* self) {
        return (uint)(*(int*)self);
    }
    /// <summary>
    /// Zeroes the four floats at offsets 0, 4, 8 and 12, giving an empty rectangle at the origin.
    /// </summary>
    internal static unsafe Gdiplus.RectF* InitRectF(Gdiplus.RectF* self) {
        *(float*)((nint)self + 12) = 0f;
        *(float*)((nint)self + 8) = 0f;
        *(float*)((nint)self + 4) = 0f;
        *(float*)self = 0f;
        return self;
    }
    /// <summary>
    /// Zeroes X at offset 0 and Y at offset 4.
    /// </summary>
    internal static unsafe Gdiplus.PointF* InitPointF(Gdiplus.PointF* self) {
        *(float*)((nint)self + 4) = 0f;
        *(float*)self = 0f;
        return self;
    }
    /// <summary>
    /// As in CreatePathFromPoints, the native slot is cleared before creation and the creation
    /// status is stored at offset 4 unconditionally.
    /// </summary>
    internal static unsafe Gdiplus.GraphicsPath* CreatePath(Gdiplus.GraphicsPath* self, int fillMode) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = GdipCreatePath(fillMode, (Gdiplus.GpPath**)self);
        return self;
    }
    /// <summary>
    /// Returns true when no DllMain reason is recorded (the uint.MaxValue sentinel) or when a
    /// vcclrit reason is recorded. Otherwise it returns false only while the DllMain reason is 0 or
    /// 1, and true for any other reason value.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLoaderLockSafe() {
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }
    /// <summary>
    /// Ignores the cookie and always returns 0. The KeepAlive call on a boxed int has no effect on
    /// any object this module uses.
    /// </summary>
    internal static unsafe int DefaultDomainCallback(void* cookie) {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the result is true when the per-process part exists and
    /// is not yet initialized, or when the native part exists, is not initialized and the native
    /// startup state is still __uninitialized.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization() {
        return HasPerProcess() && !initializedPerProcess || HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
    }
    /// <summary>
    /// These Reset helpers each set one piece of initialization state back to its starting value
    /// (0, false or Uninitialized) without touching any other field.
    /// </summary>
    internal static void ResetDomainInitialized() {
        domainInitialized = 0;
    }
    internal static void ResetDomainUninitialized() {
        domainUninitialized = 0;
    }
    internal static void ResetIsDefaultDomain() {
        isDefaultDomain = false;
    }
    internal static void ResetPerProcessState() {
        perProcessState = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetNativeState() {
        nativeState = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetPerAppDomainState() {
        perAppDomainState = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    internal static void ResetVtablesState() {
        vtablesState = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    /// <summary>
    /// The message is set before the step runs, so if DefaultDomainInitialize throws, Initialize's
    /// catch reports this stage's text through GetMessage.
    /// </summary>
    internal static unsafe void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* languageSupport) {
        SetMessage((MessageRoot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        DefaultDomainInitialize();
    }
    /// <summary>
    /// Sets the failure message for this stage before registering DomainUnload, so a failed
    /// registration is reported with the unload-events text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* languageSupport) {
        SetMessage((MessageRoot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }
    /// <summary>
    /// Thin wrapper that runs the app-domain exit callbacks; Cleanup calls it before any
    /// default-domain teardown.
    /// </summary>
    internal static void RunAppExitCallbacks() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs the exit callbacks first and then marks per-process state uninitialized. _cexit and the
    /// reset of the native startup state happen only when native initialization came from the
    /// static constructor path. initializedNative is cleared in every case and the method always
    /// returns 0.
    /// </summary>
    internal static unsafe int NativeExitCallback(void* cookie) {
        _exit_callback();
        initializedPerProcess = false;
        if (initializedNativeFromCCTOR) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            initializedNativeFromCCTOR = false;
        }
        initializedNative = false;
        return 0;
    }
    /// <summary>
    /// Runs only when the domain was initialized and this is the first call to swap
    /// domainUninitialized to 1. It decrements domainCount and always runs the app-exit callbacks.
    /// When the decrement reaches 0, this was the last domain, and DefaultDomainUninitialize then
    /// runs after the callbacks.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object source, System.EventArgs arguments) {
        if (domainInitialized != 0 && System.Threading.Interlocked.Exchange(ref domainUninitialized, 1) == 0) {
            bool lastDomain = System.Threading.Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (lastDomain) {
                DefaultDomainUninitialize();
            }
        }
    }
    /// <summary>
    /// Undoes the domainCount increment made by Initialize and runs the exit callbacks; when the
    /// count reaches 0 the default domain is also uninitialized. An exception during this work is
    /// passed to ThrowCleanupException together with the original load failure, so both errors are
    /// reported.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* languageSupport, System.Exception innerException) {
        try {
            bool lastDomain = System.Threading.Interlocked.Decrement(ref domainCount) == 0;
            RunAppExitCallbacks();
            if (lastDomain) {
                DefaultDomainUninitialize();
            }
        } catch (System.Exception exception) {
            ThrowCleanupException(innerException, exception);
        }
    }
    /// <summary>
    /// Sets the generic failure message, counts this domain, then runs per-app-domain
    /// initialization. On any exception, Cleanup runs only if the count was actually incremented,
    /// and then ThrowModuleLoadException raises with the current stage message and the caught
    /// exception.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* languageSupport) {
        bool referenced = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            SetMessage((MessageRoot*)languageSupport, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the referenced flag sit in a finally block after an empty try. A
            // finally block is not interrupted by a thread abort, so the count and the flag cannot
            // fall out of step, and Cleanup never decrements a count that was never raised.
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref domainCount);
                referenced = true;
            }
            InitializePerAppDomain(languageSupport);
        } catch (System.Exception exception) {
            if (referenced) {
                Cleanup(languageSupport, exception);
            }
            ThrowModuleLoadException(GetMessage((MessageRoot*)languageSupport), exception);
        }
    }
    /// <summary>
    /// Creates the message root inside the LanguageSupport object, whose first slot doubles as the
    /// MessageRoot, so SetMessage can be called right after.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* InitLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport) {
        CreateMessageRoot((MessageRoot*)languageSupport);
        return languageSupport;
    }
    /// <summary>
    /// Frees the message root's GC handle; it must run once for each InitLanguageSupport.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport) {
        FreeMessageRoot((MessageRoot*)languageSupport);
    }
    /// <summary>
    /// Allocates a Normal GC handle with a null target. SetMessage later swaps strings into it
    /// without allocating new handles.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe MessageRoot* CreateMessageRoot(MessageRoot* self) {
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the message handle and zeroes the slot, following the same one-free-per-create rule as
    /// the other roots.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeMessageRoot(MessageRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Replaces the handle's target string in place, so the latest stage message is the one
    /// GetMessage returns if that stage fails.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe MessageRoot* SetMessage(MessageRoot* self, string message) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = message;
        return self;
    }
    /// <summary>
    /// Returns the most recent message set, or null if SetMessage has not run since the root was
    /// created.
    /// </summary>
    internal static unsafe string GetMessage(MessageRoot* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (string)handle.Target;
    }
    /// <summary>
    /// Converts the stored lockHandle back to a GCHandle and returns its target object, or null
    /// when no handle has been stored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe object GetLockHandle() {
        if (lockHandle != null) {
            nint handlePtr = new System.IntPtr(lockHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr).Target;
        }
        return null;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockCreated() {
        return GetLockHandle() != null;
    }
    /// <summary>
    /// On first use, a new lock object is created, lockHandle is cleared, the object is stored
    /// through SetLockHandle and the count is reset to 0. Each call then adds one, so the first
    /// call leaves the count at 1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AddLockReference() {
        if (!IsLockCreated()) {
            object lockObject = new object();
            // Clearing lockHandle before SetLockHandle means no stale handle value is seen while
            // the new lock object is being stored.
            lockHandle = null;
            SetLockHandle(lockObject);
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }
    /// <summary>
    /// Enters the monitor only if the lock exists and reports whether it did. Callers should call
    /// ExitLock only after a true result, since ExitLock also does nothing when no lock exists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnterLock() {
        bool entered = false;
        if (IsLockCreated()) {
            System.Threading.Monitor.Enter(GetLockHandle());
            entered = true;
        }
        return entered;
    }
    /// <summary>
    /// Exits the monitor on the lock object when one exists. Monitor.Exit throws if the current
    /// thread does not hold it, so this must follow a successful EnterLock on the same thread.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ExitLock() {
        bool exited = false;
        if (IsLockCreated()) {
            System.Threading.Monitor.Exit(GetLockHandle());
            exited = true;
        }
        return exited;
    }
    /// <summary>
    /// Adds a reference, creating the lock if needed, and reports whether a lock object now exists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock() {
        AddLockReference();
        return IsLockCreated();
    }
    /// <summary>
    /// Decrements the count and frees the lock handle when it reaches 0, so each InitializeLock
    /// must be matched by one release. A count already at 0 would go negative and never free.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLockReference() {
        lockRefCount = lockRefCount - 1;
        if (lockRefCount == 0) {
            FreeLockHandle();
        }
    }
    /// <summary>
    /// With the lock available, allocates 128 bytes of unmanaged memory for the managed exit list,
    /// which at four bytes per entry gives 32 slots. It stores the start encoded, sets the end
    /// equal to the start so the list begins empty, and returns 1. It returns 0 when no lock
    /// exists. AllocHGlobal throws on allocation failure rather than returning null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        int result = 0;
        if (InitializeLock()) {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Same setup as _initatexit_m for the app-domain exit list. This version returns 1 even when
    /// the lock could not be initialized, and in that case leaves the list pointers unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        if (InitializeLock()) {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    /// <summary>
    /// Uses the ThisModule marker type to find the module containing this code, so method tokens
    /// can be resolved against it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }
    /// <summary>
    /// The incoming function pointer's value is treated as a metadata method token: it is cast to
    /// int, resolved against this module to a RuntimeMethodHandle, and that method's native entry
    /// point is returned. A value that is not a valid method token in this module makes
    /// ResolveMethodHandle throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
        System.IntPtr pointer;
        System.RuntimeMethodHandle methodHandle;
        System.ModuleHandle module = GetThisModuleHandle();
        methodHandle = module.ResolveMethodHandle((int)(void*)methodToken);
        pointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }
}
