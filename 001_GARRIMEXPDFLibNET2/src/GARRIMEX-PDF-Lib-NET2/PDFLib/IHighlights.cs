/*
 * A ulong-indexed add, fetch, search and remove contract over IHighlight items.
 */
namespace SX_PDF_LIB_NET;

public interface IHighlights
{
    ulong Count { get; }

    ulong Add();
    IHighlight GetItem(ulong iIndex);
    ulong IndexOf(IHighlight pHighlight);
    void Remove(ulong iIndex);
}
