/*
 * Indexed font list with a document-wide embedding mode and a Refresh call.
 */
namespace SX_PDF_LIB_NET;

public interface IFonts
{
    ulong Count { get; }
    PDF_FONT_EMB Embedding { get; set; }

    IFontItem GetItem(ulong iIndex);
    void Refresh();
}
