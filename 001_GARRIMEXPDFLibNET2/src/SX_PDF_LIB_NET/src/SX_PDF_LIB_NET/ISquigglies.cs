/*
 * Indexed squiggly collection; Add takes no arguments and returns a UInt64 position.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface ISquigglies
    {
        UInt64 Add();
        ISquiggly GetItem(UInt64 iIndex);
        UInt64 IndexOf(ISquiggly pSquiggly);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
