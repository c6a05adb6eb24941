/*
 * Contract for a ulong-indexed collection of ICaret items that can be added, fetched, searched and
 * removed.
 */
namespace SX_PDF_LIB_NET;

public interface ICarets
{
    ulong Count { get; }

    ulong Add();
    ICaret GetItem(ulong iIndex);
    ulong IndexOf(ICaret pCaret);
    void Remove(ulong iIndex);
}
