/*
 * Indexed screen collection, addressed by a UInt64 index for lookup and removal.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IScreens
    {
        UInt64 Add();
        IScreen GetItem(UInt64 iIndex);
        UInt64 IndexOf(IScreen pScreen);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
