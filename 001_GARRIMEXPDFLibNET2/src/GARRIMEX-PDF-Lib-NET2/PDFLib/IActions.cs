/*
 * Indexed collection of actions: Add takes an action type, and every lookup or removal uses
 * unsigned 64-bit indices.
 */
namespace SX_PDF_LIB_NET;

public interface IActions
{
    ulong Count { get; }

    ulong Add(PDF_ACTION_TYPE eType);
    IAction GetItem(ulong iIndex);
    ulong IndexOf(IAction pAction);
    void Remove(ulong iIndex);
}
