/*
 * A URI action that holds the target string and an IsMap flag, which is marshalled as a single
 * byte in both directions.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IActionURI : IAction
{
    string URI { get; set; }
    bool IsMap { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
}
