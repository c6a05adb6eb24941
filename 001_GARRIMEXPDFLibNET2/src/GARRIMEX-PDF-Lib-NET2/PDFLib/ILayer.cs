/*
 * A layer exposes its rectangular area and its layer group, and hands out a canvas through
 * GetCanvas.
 */
namespace SX_PDF_LIB_NET;

public interface ILayer
{
    PDF_Rect RectArea { get; set; }
    ILayerGroup LayerGroup { get; set; }

    IPDFCanvas GetCanvas();
}
