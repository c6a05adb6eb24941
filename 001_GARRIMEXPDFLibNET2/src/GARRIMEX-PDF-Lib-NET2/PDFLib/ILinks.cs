/*
 * A ulong-indexed add, fetch, search and remove contract over ILink items.
 */
namespace SX_PDF_LIB_NET;

public interface ILinks
{
    ulong Count { get; }

    ulong Add();
    ILink GetItem(ulong iIndex);
    ulong IndexOf(ILink pLink);
    void Remove(ulong iIndex);
}
