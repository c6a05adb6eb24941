/*
 * Security settings contract: an encryption switch with its key length and algorithm, owner and
 * user password strings, and Boolean permission flags for assembling, extracting, filling fields,
 * modifying and printing. Every Boolean carries MarshalAs(UnmanagedType.I1) on both the getter
 * return and the setter parameter, so each is exchanged as one byte in both directions.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface ISecurityInfo
    {
        Boolean PermAssemble_Document { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        PDF_ENCRYPTION_KEY EncKeyLength { get; set; }
        Boolean Encryption { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermExtract_All { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermExtract_Accessibility { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermFill_Fields { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermModify_All { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermModify_Comments { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        /// <summary>
        /// Both passwords are plain String properties that can be read as well as written.
        /// </summary>
        String OwnerPassword { get; set; }
        Boolean PermPrint_All { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean PermPrint_Quality { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        String UserPassword { get; set; }
        PDF_ENCRYPTION_ALGORITHM EncAlgorithm { get; set; }
    }
}
