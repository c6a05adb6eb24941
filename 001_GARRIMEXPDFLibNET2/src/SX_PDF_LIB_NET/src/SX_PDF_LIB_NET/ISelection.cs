/*
 * Selection built from an ordered list of quads addressed by a UInt64 index, with opacity, colour,
 * a bounding box and a point hit test. Ranges of another selection are applied by start and count,
 * and RemoveSelection drops a start-and-count range.
 */
using System;
using System.Runtime.InteropServices;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface ISelection
    {
        UInt64 SOpacity { get; set; }
        PDF_Color SColor { get; set; }
        UInt64 QuadCount { get; }
        /// <summary>
        /// GetQuad fills a caller's value by ref, whereas SetQuad and InsertQuad take the quad by
        /// value.
        /// </summary>
        void GetQuad(UInt64 index, ref PDF_Quad pquad);
        void SetQuad(UInt64 index, PDF_Quad quad);
        void SetSelection(ISelection pSel, UInt64 start, UInt64 count);
        void InsertQuad(UInt64 index, PDF_Quad quad);
        void InsertSelection(UInt64 index, ISelection pSel, UInt64 start, UInt64 count);
        void RemoveQuad(UInt64 index);
        void RemoveSelection(UInt64 start, UInt64 count);
        PDF_Rect GetSelectionBox();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PtInSelection(Double dX, Double dY);
        void Clear();
    }
}
