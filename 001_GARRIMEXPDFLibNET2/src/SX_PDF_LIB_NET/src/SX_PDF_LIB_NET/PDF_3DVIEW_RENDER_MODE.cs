/*
 * Render modes for a 3D view, backed by int, with the defined modes running from 0 to 14 and -1
 * set aside for undefined.
 */
namespace SX_PDF_LIB_NET
{
    public enum PDF_3DVIEW_RENDER_MODE:int
    {
        PDF_3DVIEW_RENDER_MODE_SHADED_ILLUSTRATION             = 14,
        PDF_3DVIEW_RENDER_MODE_SOLID_OUTLINE                   = 13,
        PDF_3DVIEW_RENDER_MODE_ILLUSTRATION                    = 12,
        PDF_3DVIEW_RENDER_MODE_SHADED_VERTICES                 = 11,
        PDF_3DVIEW_RENDER_MODE_VERTICES                        = 10,
        PDF_3DVIEW_RENDER_MODE_HIDDEN_WIREFRAME                = 9,
        PDF_3DVIEW_RENDER_MODE_SHADED_WIREFRAME                = 8,
        PDF_3DVIEW_RENDER_MODE_WIREFRAME                       = 7,
        PDF_3DVIEW_RENDER_MODE_TRANSPARENT_BOUNDINGBOX_OUTLINE = 6,
        PDF_3DVIEW_RENDER_MODE_TRANSPARENT_BOUNDINGBOX         = 5,
        PDF_3DVIEW_RENDER_MODE_BOUNDINGBOX                     = 4,
        PDF_3DVIEW_RENDER_MODE_TRANSPARENT_WIREFRAME           = 3,
        PDF_3DVIEW_RENDER_MODE_TRANSPARENT                     = 2,
        PDF_3DVIEW_RENDER_MODE_SOLID_WIREFRAME                 = 1,
        /// <summary>
        /// SOLID is 0, so default(PDF_3DVIEW_RENDER_MODE) and any field that was never assigned
        /// read as SOLID, not UNDEFINED. Code that needs to mark a mode as unset has to assign
        /// UNDEFINED explicitly.
        /// </summary>
        PDF_3DVIEW_RENDER_MODE_SOLID                           = 0,
        PDF_3DVIEW_RENDER_MODE_UNDEFINED                       = -1,
    }
}
