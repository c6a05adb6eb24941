/*
 * A named layer group with visibility and lock flags; both bools are marshalled as one-byte values
 * for unmanaged callers.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface ILayerGroup
{
    string Name { get; set; }
    bool Visible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Locked { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
}
