/*
 * Watermark alignment: a one-byte Boolean Align switch plus Double horizontal and vertical values.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface IWatermark
    {
        Boolean Align { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Double HAlign { get; set; }
        Double VAlign { get; set; }
    }
}
