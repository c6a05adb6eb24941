/*
 * A ulong-indexed add, fetch, search and remove contract over IMovie items.
 */
namespace SX_PDF_LIB_NET;

public interface IMovies
{
    ulong Count { get; }

    ulong Add();
    IMovie GetItem(ulong iIndex);
    ulong IndexOf(IMovie pMovie);
    void Remove(ulong iIndex);
}
