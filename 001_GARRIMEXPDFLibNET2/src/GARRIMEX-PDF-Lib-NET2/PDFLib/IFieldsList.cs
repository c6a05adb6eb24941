/*
 * A membership list of IFieldItem objects; InList returns its bool across interop as a single
 * byte.
 */
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET;

public interface IFieldsList
{
    void Attach(IFieldItem pItem);
    void Detach(IFieldItem pItem);
    [return: MarshalAs(UnmanagedType.U1)]
    bool InList(IFieldItem pItem);
}
