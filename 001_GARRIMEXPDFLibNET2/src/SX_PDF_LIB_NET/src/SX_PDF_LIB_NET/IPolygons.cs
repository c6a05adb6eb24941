/*
 * Indexed polygon collection; Add takes no arguments and returns a UInt64.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IPolygons
    {
            UInt64 Add();
            IPolygon GetItem(UInt64 iIndex);
            UInt64 IndexOf(IPolygon pPolygon);
            void Remove(UInt64 iIndex);
            UInt64 Count {get;}
    }
}
