/*
 * Indexed picture collection: bitmaps are added, looked up, located and removed by a UInt64 index.
 */
using System;
using System.Drawing;

namespace SX_PDF_LIB_NET
{
    public interface IPictures
    {
        UInt64 Add(Bitmap Bitmap);
        IPicture GetItem(UInt64 iIndex);
        UInt64 IndexOf(IPicture pPicture);
        void Remove(UInt64 iIndex);
        UInt64 Count {get;}
    }
}
