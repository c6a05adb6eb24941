/*
 * A ulong-indexed IFormControl collection whose Add needs a field name and a control type.
 */
namespace SX_PDF_LIB_NET;

public interface IControls
{
    ulong Count { get; }

    ulong Add(string sFieldName, PDF_CONTROL_TYPE eType);
    IFormControl GetItem(ulong iIndex);
    ulong IndexOf(IFormControl pControl);
    void Remove(ulong iIndex);
}
