/*
 * Contract for a polyline annotation. Its vertices are read, replaced, inserted and removed by a
 * UInt64 index, next to the border width, interior colour and the line-ending styles at each end.
 * HasInterior can only be read.
 */
using System;
using System.Runtime.InteropServices;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface IPolyLine
    {
        UInt64 VertexCount { get; }
        Double BorderWidth { get; set; }
        Boolean HasInterior { [return: MarshalAs(UnmanagedType.I1)]get; }
        PDF_Color InteriorColor { get; set; }
        PDF_LINE_ENDING_STYLE StartLineEndingStyle { get; set; }
        PDF_LINE_ENDING_STYLE EndLineEndingStyle { get; set; }
        PDF_Pos GetVertex(UInt64 uIndex);
        /// <summary>
        /// SetVertex and InsertVertex take the vertex by ref here, while IPolygon takes it by
        /// value.
        /// </summary>
        void SetVertex(UInt64 uIndex, ref PDF_Pos vertex);
        void InsertVertex(UInt64 uIndex, ref PDF_Pos vertex);
        void RemoveVertex(UInt64 uIndex);
    }
}
