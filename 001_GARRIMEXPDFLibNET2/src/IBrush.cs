/*
 * Base brush contract exposing its kind and its opacity, extended by solid, pattern and gradient
 * brushes.
 */
using System;
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IBrush : IBaseObject
	{
		PDF_RE_BRUSH_TYPE Type { get; }

		double Opacity { get; set; }
	}
}
