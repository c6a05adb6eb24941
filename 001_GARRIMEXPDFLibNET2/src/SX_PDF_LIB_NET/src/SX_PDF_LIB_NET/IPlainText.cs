/*
 * Callback that receives text substrings with info and returns a one-byte Boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface IPlainText
    {
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean NextSubString(String sText, PDF_PLAIN_TEXT_INFO eInfo);
    }
}
