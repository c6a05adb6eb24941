/*
 * Linear gradient running from StartPoint to EndPoint, with flags for extending past either end.
 * Colours are set as a start and end pair with an interpolation exponent, and can be read back at
 * a given offset.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface ILinearGradient : IGradient
	{
		PointF StartPoint { get; set; }

		PointF EndPoint { get; set; }

		bool ExtendStart { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

		bool ExtendEnd { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

		Color GetColor(double offset);

		void SetColors(Color startColor, Color endColor, double interpolationExponent);
	}
}
