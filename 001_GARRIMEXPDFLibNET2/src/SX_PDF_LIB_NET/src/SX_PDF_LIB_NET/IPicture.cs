/*
 * Exposes a picture's rectangle, its image item and its quadrilateral area.
 */
using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface IPicture
    {
        PDF_Rect RectArea{ get; set; }
        IImageItem Image { get; }
        void get_QuadArea(ref PDF_Quad pquad);
    }
}
