/*
 * Button control state: checked, export value, the toggle-off and unison flags, and a label. Every
 * bool here crosses into native code as one byte through U1 marshalling.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IButtonInfo
{
    bool Checked { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    string ExportValue { get; set; }
    bool NoToggleToOff { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool InUnison { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    string TextLabel { get; set; }
}
