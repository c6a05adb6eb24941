/*
 * Indexed underline collection; Add takes no arguments and returns a UInt64 position.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IUnderlines
    {
        UInt64 Add();
        IUnderline GetItem(UInt64 iIndex);
        UInt64 IndexOf(IUnderline pUnderline);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
