/*
 * An indexed collection contract over IComment items, with a count, add, fetch, search and remove.
 */
namespace SX_PDF_LIB_NET;

public interface IComments
{
    ulong Count { get; }

    ulong Add();
    IComment GetItem(ulong iIndex);
    ulong IndexOf(IComment pComment);
    void Remove(ulong iIndex);
}
