/*
 * Link destination with an ExtLink flag, an external destination string, a local page destination,
 * and actions per event type.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface ILinkDest
{
    bool ExtLink { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    string ExtDest { get; set; }
    PDF_LinkDestPage LocDest { get; set; }

    IActions GetActions(PDF_EVENT_TYPE eType);
}
