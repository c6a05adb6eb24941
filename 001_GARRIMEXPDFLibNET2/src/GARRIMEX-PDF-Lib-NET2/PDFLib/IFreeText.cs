/*
 * Free-text annotation: margins, border width and effect, a callout line defined by start, knee
 * and end points with a line-ending style, an interior colour, text alignment and a GDI LOGFONT.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IFreeText
{
    PDF_Rect Margins { get; set; }
    double BorderWidth { get; set; }
    PDF_Pos CalloutStartPoint { get; set; }
    PDF_Pos CalloutEndPoint { get; set; }
    PDF_Pos CalloutKneePoint { get; set; }
    PDF_LINE_ENDING_STYLE LineEndingStyle { get; set; }
    /// <summary>
    /// HasInterior has only a getter, while InteriorColor stays settable.
    /// </summary>
    bool HasInterior { [return: MarshalAs(UnmanagedType.U1)] get; }
    PDF_Color InteriorColor { get; set; }
    PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get; set; }
    double BorderEffectIntensity { get; set; }
    PDF_HALIGN TextAlignment { get; set; }
    GdiInterop.LOGFONT Font { get; set; }
}
