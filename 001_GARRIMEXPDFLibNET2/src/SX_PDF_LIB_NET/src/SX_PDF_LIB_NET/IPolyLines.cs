/*
 * Indexed polyline collection; Add takes no arguments and returns a UInt64.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IPolyLines
    {
            UInt64 Add();
            IPolyLine GetItem(UInt64 iIndex);
            UInt64 IndexOf(IPolyLine pPolyLine);
            void Remove(UInt64 iIndex);
            UInt64 Count {get;}
    }
}
