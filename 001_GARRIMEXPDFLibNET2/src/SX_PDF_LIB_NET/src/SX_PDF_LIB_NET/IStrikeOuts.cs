/*
 * Indexed strike-out collection; Add takes no arguments and returns a UInt64 position.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IStrikeOuts
    {
        UInt64 Add();
        IStrikeOut GetItem(UInt64 iIndex);
        UInt64 IndexOf(IStrikeOut pStrikeOut);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
