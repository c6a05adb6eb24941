/*
 * Contract for a polygon annotation. Its vertices are edited by a UInt64 index, alongside the
 * border width, border effect style and intensity, and an interior colour whose presence is
 * reported by the read-only HasInterior.
 */
using System;
using System.Runtime.InteropServices;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface IPolygon
    {
        UInt64 VertexCount { get; }
        Double BorderWidth { get; set; }
        Boolean HasInterior { [return: MarshalAs(UnmanagedType.I1)]get; }
        PDF_Color InteriorColor { get; set; }
        PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get; set; }
        Double BorderEffectIntensity { get; set; }
        PDF_Pos GetVertex(UInt64 uIndex);
        /// <summary>
        /// Takes the vertex by value, whereas IPolyLine passes it by ref.
        /// </summary>
        void SetVertex(UInt64 uIndex, PDF_Pos vertex);
        void InsertVertex(UInt64 uIndex, PDF_Pos vertex);
        void RemoveVertex(UInt64 uIndex);
    }
}
