/*
 * Caret annotation settings: a symbol, margins, and a text position that is set through
 * SetTextPos.
 */
namespace SX_PDF_LIB_NET;

public interface ICaret
{
    PDF_CARET_SYMBOL CaretSymbol { get; set; }
    PDF_Rect Margins { get; set; }

    void SetTextPos(ulong uPos);
}
