/*
 * Markup annotation that exposes its selection area and a Refresh method taking a one-byte
 * clear-only flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    public interface ITextMarkupAnnotation
    {
        ISelection GetMarkupArea();
        void Refresh([MarshalAs(UnmanagedType.I1)] Boolean bClearOnly);
    }
}
