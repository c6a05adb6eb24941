/*
 * Callback that confirms a signature for a form control and returns a one-byte Boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface ISignature
    {
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean SignatureConfirmation(IFormControl pControl);
    }
}
