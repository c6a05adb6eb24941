/*
 * Square annotation contract holding margins, border width, border effect and interior colour;
 * HasInterior can only be read.
 */
using System;
using System.Runtime.InteropServices;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface ISquare
    {
        PDF_Rect Margins { get; set; }
        Double BorderWidth { get; set; }
        Boolean HasInterior { [return: MarshalAs(UnmanagedType.I1)]get; }
        PDF_Color InteriorColor { get; set; }
        PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get; set; }
        Double BorderEffectIntensity { get; set; }
    }
}
