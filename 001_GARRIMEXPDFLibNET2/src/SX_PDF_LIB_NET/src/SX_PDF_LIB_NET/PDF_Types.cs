/*
 * Declares value structs in sequential layout, so fields sit in declaration order when marshalled
 * to and from native code. Rectangles, points, quads, colors and design records are the values the
 * annotation and control wrappers read and write. The Native namespace holds page size, label and
 * thumbnail records. LOGFONT is declared in GDI's field order.
 */
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    /// <summary>
    /// The four edges are stored as given; nothing orders left against right or top against bottom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Rect
    {
        public double dLeft;
        public double dTop;
        public double dRight;
        public double dBottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Pos
    {
        public double dX;
        public double dY;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Color
    {
        /// <summary>
        /// Four component slots are always present, whatever color space is named.
        /// </summary>
        public PDF_COLOR_SPACE eColorSpace;
        public double dC0;
        public double dC1;
        public double dC2;
        public double dC3;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Quad
    {
        /// <summary>
        /// Four corner points in declaration order; their geometric order is not checked.
        /// </summary>
        public PDF_Pos sP1;
        public PDF_Pos sP2;
        public PDF_Pos sP3;
        public PDF_Pos sP4;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_LinkDestPage
    {
        public ulong iPage;
        public PDF_DEST_DISPLAY_MODE eMode;
        public double dLeft;
        public double dTop;
        public double dRight;
        public double dBottom;
        public double dZoom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_LinkDesign
    {
        public PDF_HIGHLIGHT_MODE eHighlightMode;
        public PDF_BORDER_STYLE eBorderStyle;
        public double dBorderWidth;
        public PDF_Color sBorderColor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_ControlDesign
    {
        public PDF_BORDER_STYLE eBorderStyle;
        public double dBorderWidth;
        public PDF_Color sBorderColor;
        public PDF_Color sBackColor;
        public PDF_Color sTextColor;
        public double dFontSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_ImageFormat
    {
        public PDF_IMAGE_FORMAT eFormat;
        /// <summary>
        /// The quality value is carried unchecked; no range is enforced here.
        /// </summary>
        public ulong iQuality;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Version
    {
        public PDF_VERSION_GEN eVersion;
        public ulong iExtensionLevel;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_3DMatrix
    {
        /// <summary>
        /// Twelve doubles named row then column and declared in that order, so rows 1 to 4 of three
        /// columns are contiguous in memory.
        /// </summary>
        public double d11, d12, d13;
        public double d21, d22, d23;
        public double d31, d32, d33;
        public double d41, d42, d43;
    }
}

namespace SX_PDF_LIB_NET.Native
{
    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_Size
    {
        public double dWidth;
        public double dHeight;
    }

    /// <summary>
    /// CharSet.Unicode makes sPrefix marshal as a UTF-16 string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PDF_PageLabel
    {
        public PDF_LABEL_STYLE eStyle;
        public string sPrefix;
        public ulong iFirstNumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PDF_PageThumb
    {
        public ulong iWidth;
        public ulong iHeight;
    }
}

namespace GdiInterop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        /// <summary>
        /// ByValTStr with SizeConst 32 puts an inline buffer of 32 UTF-16 characters in the struct,
        /// including the terminator, so at most 31 characters of the face name survive marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }
}
