/*
 * Indexed square collection; Add takes no arguments and returns a UInt64.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface ISquares
    {
        UInt64 Add();
        ISquare GetItem(UInt64 iIndex);
        UInt64 IndexOf(ISquare pSquare);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
