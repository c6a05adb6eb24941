/*
 * Content object kinds as distinct powers of two, used by IContentObject.Type and
 * CreateContentObject.
 */
namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_OBJECT_TYPE
	{
		DrawingImageObject = 16,
		BitmapImageObject = 8,
		TextObject = 4,
		PathObject = 2,
		GroupObject = 1
	}
}
