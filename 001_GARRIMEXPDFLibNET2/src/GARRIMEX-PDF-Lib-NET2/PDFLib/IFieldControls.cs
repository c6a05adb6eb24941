/*
 * A read-only view over IFormControl items, with a count and indexed access but no way to add or
 * remove.
 */
namespace SX_PDF_LIB_NET;

public interface IFieldControls
{
    ulong Count { get; }

    IFormControl GetItem(ulong iIndex);
}
