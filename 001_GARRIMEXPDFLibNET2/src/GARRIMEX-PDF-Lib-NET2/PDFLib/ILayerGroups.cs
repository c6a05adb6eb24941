/*
 * Layer group collection addressed by index or IntPtr handle. Add takes a name and a visibility
 * flag, and Remove takes a bRemoveContent flag; both bools are passed as one byte.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET
{
    public interface ILayerGroups
    {
        ulong Add(string sName, [MarshalAs(UnmanagedType.U1)] bool bVisible);
        ILayerGroup GetItem(ulong iIndex);
        ILayerGroup GetItemByHandle(IntPtr hLayerGroup);
        ulong IndexOf(ILayerGroup pLayerGroup);
        void Remove(ulong iIndex, [MarshalAs(UnmanagedType.U1)] bool bRemoveContent);
    }
}
