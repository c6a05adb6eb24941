/*
 * Indexed watermark collection; Add takes no arguments and returns a UInt64 position.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IWatermarks
    {
        UInt64 Add();
        IWatermark GetItem(UInt64 iIndex);
        UInt64 IndexOf(IWatermark pWatermark);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
