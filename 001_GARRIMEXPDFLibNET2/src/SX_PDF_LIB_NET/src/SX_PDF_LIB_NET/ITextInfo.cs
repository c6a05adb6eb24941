/*
 * Text-field settings: a string value, a maximum length, and Boolean options for multiline,
 * password, file selection, spell checking, scrolling, comb layout and rich text. Each Boolean is
 * marshalled as a single byte in both directions.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface ITextInfo
    {
        String Value { get; set; }
        Boolean Multiline { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean Password { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean FileSelect { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean SpellCheck { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean Scroll { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        /// <summary>
        /// MaxLen is unsigned, so it can never hold a negative value.
        /// </summary>
        UInt64 MaxLen { get; set; }
        Boolean Comb { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
        Boolean RichText { [return: MarshalAs(UnmanagedType.I1)]get; [param: MarshalAs(UnmanagedType.I1)]set; }
    }
}
