/*
 * A ulong-indexed add, fetch, search and remove contract over IInk items.
 */
namespace SX_PDF_LIB_NET;

public interface IInks
{
    ulong Count { get; }

    ulong Add();
    IInk GetItem(ulong iIndex);
    ulong IndexOf(IInk pInk);
    void Remove(ulong iIndex);
}
