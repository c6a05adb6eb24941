/*
 * Form field with a read-only name and a settable description. The ReadOnly, Required and NoExport
 * flags are marshalled as single bytes. It also exposes its controls collection and actions per
 * event type.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IFieldItem
{
    string Name { get; }
    string Description { get; set; }
    bool ReadOnly { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Required { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool NoExport { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    IFieldControls Controls { get; }

    IActions GetActions(PDF_EVENT_TYPE eType);
}
