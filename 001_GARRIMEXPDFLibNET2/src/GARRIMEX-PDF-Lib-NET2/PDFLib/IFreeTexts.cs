/*
 * A ulong-indexed add, fetch, search and remove contract over IFreeText items.
 */
namespace SX_PDF_LIB_NET;

public interface IFreeTexts
{
    ulong Count { get; }

    ulong Add();
    IFreeText GetItem(ulong iIndex);
    ulong IndexOf(IFreeText pFreeText);
    void Remove(ulong iIndex);
}
