/*
 * Content object that embeds a whole IDrawing, with a call to regenerate modified content.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IDrawingImage : IContentObject
	{
		IDrawing Drawing { get; set; }

		void RegenerateModified();
	}
}
