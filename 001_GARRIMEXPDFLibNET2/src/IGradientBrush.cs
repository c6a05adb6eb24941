/*
 * Brush that fills with an IGradient placed through its own transform matrix.
 */
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IGradientBrush : IBrush
	{
		IGradient Gradient { get; set; }

		Matrix Transform { get; set; }
	}
}
