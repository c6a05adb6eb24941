/*
 * Markup annotation fields: author, subject, colour, popup area, and an opacity stored as a ulong.
 */
namespace SX_PDF_LIB_NET;

public interface IMarkupAnnotation
{
    string Author { get; set; }
    ulong Opacity { get; set; }
    string Subject { get; set; }
    PDF_Color Color { get; set; }
    PDF_Rect PopupRectArea { get; set; }
}
