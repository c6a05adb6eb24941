/*
 * An indexed IEmbFile collection offering add, fetch, search and remove, but exposing no Count.
 */
namespace SX_PDF_LIB_NET
{
    public interface IEmbFiles
    {
        ulong Add();
        IEmbFile GetItem(ulong iIndex);
        ulong IndexOf(IEmbFile pEF);
        void Remove(ulong iIndex);
    }
}
