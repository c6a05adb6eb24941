/*
 * Attach, detach and membership-test contract for ILayerGroup objects; InList returns its bool
 * marshalled as one byte.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface ILayerGroupsList
{
    void Attach(ILayerGroup pItem);
    void Detach(ILayerGroup pItem);
    [return: MarshalAs(UnmanagedType.U1)]
    bool InList(ILayerGroup pItem);
}
