/*
 * Indexed sound collection; Add takes no arguments and returns a UInt64.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface ISounds
    {
        UInt64 Add();
        ISound GetItem(UInt64 iIndex);
        UInt64 IndexOf(ISound pSound);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
