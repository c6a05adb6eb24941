/*
 * Form control exposing its type, field name and design; Refresh takes a bClearOnly flag that is
 * passed as one byte.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IFormControl
{
    PDF_CONTROL_TYPE Type { get; }
    string FieldName { get; }
    PDF_ControlDesign Design { get; set; }

    void Refresh([MarshalAs(UnmanagedType.U1)] bool bClearOnly);
}
