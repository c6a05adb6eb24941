/*
 * Indexed stamp collection; Add takes no arguments and returns a UInt64.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IStamps
    {
        UInt64 Add();
        IStamp GetItem(UInt64 iIndex);
        UInt64 IndexOf(IStamp pStamp);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
