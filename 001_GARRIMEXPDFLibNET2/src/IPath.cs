/*
 * Content object built from a GraphicsPath geometry, with an IPen for its outline and an IBrush
 * for its fill.
 */
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IPath : IContentObject
	{
		GraphicsPath Geometry { get; set; }

		IPen Pen { get; set; }

		IBrush Brush { get; set; }
	}
}
