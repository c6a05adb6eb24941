/*
 * Declares the contracts for 3D content. There is a collection of artworks addressed by unsigned
 * 64-bit indexes, and each artwork has a view box, a default view, and data moved through a
 * Stream. A view holds its camera, projection, background, render mode and lighting settings. Only
 * signatures are declared here, so all behaviour comes from the implementing classes.
 */
using System;
using System.IO;


namespace SX_PDF_LIB_NET
{
    public interface I3DArtwork
    {
        PDF_Rect ViewBox {get; set;}
        I3DView DefaultView { get; }

        void GetData(Stream pData);
        void SetData(Stream pData);
    }

    public interface I3DArtworks
    {
        UInt64 Add();
        I3DArtwork GetItem(UInt64 iIndex);
        UInt64 IndexOf(I3DArtwork p3DArtwork);
        void Remove(UInt64 iIndex);
        UInt64 Count { get; }

    }

    public interface I3DView
    {
        string ExternalName {get ; set;}
        PDF_3DVIEW_CAMERA_TRANSFORM_TYPE CameraTransformType { get; set; }
        PDF_3DMatrix CameraTransformMatrix { get; set; }
        string CameraTransformNodePath { get; set; }
        PDF_3DVIEW_PROJECTION_TYPE ProjectionType { get; set; }
        double FieldOfView { get; set; }
        PDF_Color BackgroundColor {get; set;}
        PDF_3DVIEW_RENDER_MODE RenderMode {get; set;}
        PDF_3DVIEW_LIGHTING_SCHEME LightingScheme { get; set; }

    }
}
