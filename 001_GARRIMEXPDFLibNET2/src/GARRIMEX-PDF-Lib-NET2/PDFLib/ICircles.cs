/*
 * The same indexed add, fetch, search and remove contract, here over ICircle items.
 */
namespace SX_PDF_LIB_NET;

public interface ICircles
{
    ulong Count { get; }

    ulong Add();
    ICircle GetItem(ulong iIndex);
    ulong IndexOf(ICircle pCircle);
    void Remove(ulong iIndex);
}
