/*
 * Brush that repeats an IDrawing as a pattern, with horizontal and vertical step spacing.
 */
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IPatternBrush : IBrush
	{
		IDrawing Pattern { get; set; }

		double XStep { get; set; }

		double YStep { get; set; }
	}
}
