/*
 * Brush that paints with a single System.Drawing colour.
 */
using System.Drawing;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface ISolidBrush : IBrush
	{
		Color Color { get; set; }
	}
}
