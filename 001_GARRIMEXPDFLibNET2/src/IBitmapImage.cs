/*
 * Content object that shows an IBitmap inside a bounding box, with its own opacity and brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IBitmapImage : IContentObject
	{
		IBitmap Bitmap { get; set; }

		RectangleF BBox { get; set; }

		double Opacity { get; set; }

		IBrush Brush { get; set; }
	}
}
