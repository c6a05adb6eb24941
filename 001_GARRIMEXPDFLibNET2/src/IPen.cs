/*
 * Stroke settings: width, cap and join styles, miter limit, a dash pattern with an offset, and the
 * brush that paints the stroke.
 */
using System.Runtime.CompilerServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IPen : IBaseObject
	{
		double Width { get; set; }

		PDF_RE_LINECAP_STYLE CapStyle { get; set; }

		PDF_RE_LINEJOIN_STYLE JoinStyle { get; set; }

		double MiterLimit { get; set; }

		ulong DashPatternCount { get; }

		double[] DashPattern { get; }

		/// <summary>
		/// Write-only indexer. The dash array is passed as the index and a ulong is assigned, so
		/// nothing can be read back through this member.
		/// </summary>
		ulong this[double[] pPattern] { set; }

		double DashOffset { get; set; }

		IBrush Brush { get; set; }
	}
}
