/*
 * Layer source whose single member, AddLayer, returns an ILayer.
 */
namespace SX_PDF_LIB_NET;

public interface ILayers
{
    ILayer AddLayer();
}
