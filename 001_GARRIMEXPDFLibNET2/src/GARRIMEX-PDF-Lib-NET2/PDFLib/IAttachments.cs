/*
 * Contract for a ulong-indexed collection of IAttachment items that can be added, fetched,
 * searched and removed.
 */
namespace SX_PDF_LIB_NET;

public interface IAttachments
{
    ulong Count { get; }

    ulong Add();
    IAttachment GetItem(ulong iIndex);
    ulong IndexOf(IAttachment pAttachment);
    void Remove(ulong iIndex);
}
