/*
 * Circle annotation geometry and style: margins, border width, border effect style and intensity,
 * and an interior colour. HasInterior is read-only.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface ICircle
{
    PDF_Rect Margins { get; set; }
    double BorderWidth { get; set; }
    bool HasInterior { [return: MarshalAs(UnmanagedType.U1)] get; }
    PDF_Color InteriorColor { get; set; }
    PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get; set; }
    double BorderEffectIntensity { get; set; }
}
