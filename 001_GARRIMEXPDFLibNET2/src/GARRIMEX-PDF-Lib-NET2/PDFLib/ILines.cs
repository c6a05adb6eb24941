/*
 * A ulong-indexed add, fetch, search and remove contract over ILine items.
 */
namespace SX_PDF_LIB_NET;

public interface ILines
{
    ulong Count { get; }

    ulong Add();
    ILine GetItem(ulong iIndex);
    ulong IndexOf(ILine pLine);
    void Remove(ulong iIndex);
}
