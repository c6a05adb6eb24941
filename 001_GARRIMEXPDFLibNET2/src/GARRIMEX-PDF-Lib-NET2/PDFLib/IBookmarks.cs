/*
 * Bookmark collection addressed by index or IntPtr handle. Insert and Move place entries relative
 * to a "before" index, and Move returns a ulong.
 */
using System;
namespace SX_PDF_LIB_NET;

public interface IBookmarks
{
    ulong Add();
    IBookmark GetItem(ulong iIndex);
    IBookmark GetItemByHandle(IntPtr hBookmark);
    ulong IndexOf(IBookmark pBM);
    void Insert(ulong iBeforeBM);
    ulong Move(ulong iMoveBM, ulong iBeforeBM);
    void Remove(ulong iIndex);
}
