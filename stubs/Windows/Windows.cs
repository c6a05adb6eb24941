// Stand-in for the Windows SDK, GDI+ and ATL declarations that Module1 names (windows.h, objidl.h,
// gdiplus.h, atlbase.h). Only their layout is given here: Module1 reaches the real functions
// through its DllImport entries (gdiplus is libgdiplus under Mono).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _EXCEPTION_POINTERS { }
/// <summary>
/// Every struct here is an empty block of the given size with no fields. For _GUID that means 16
/// opaque bytes, while the Windows SDK type has Data1 through Data4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _ULARGE_INTEGER { }
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct tagSTATSTG { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct IUnknown { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ISequentialStream { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct IStream { }

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CAtlReleaseManagedClassFactories { }
}

namespace Gdiplus
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GpGraphics { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GpPath { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GpImage { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GpBitmap { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Graphics { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Matrix { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct GraphicsPath { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct PathData { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Image { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Bitmap { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Color { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct RectF { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EncoderParameters { }
    [StructLayout(LayoutKind.Sequential, Size = 76)] internal struct ImageCodecInfo { }
}
