/*
 * Bit values for the ulong IContentObject.Flags; DisableDrawing is the only one defined.
 */
namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_OBJECT_FLAGS
	{
		DisableDrawing = 1
	}
}
