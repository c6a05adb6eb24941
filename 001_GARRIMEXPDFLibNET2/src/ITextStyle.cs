/*
 * Character formatting covers face name and read-only family, size, weight, italic, horizontal
 * scale, kerning, rise, leading and a transform. It also holds the pen and brush used for glyphs,
 * while ascent and descent are read-only metrics.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface ITextStyle : IBaseObject
	{
		string FaceName { get; set; }

		string FontFamily { get; }

		double FontSize { get; set; }

		long Weight { get; set; }

		bool Italic { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

		double HorizontalScale { get; set; }

		double Kerning { get; set; }

		double SpKerning { get; set; }

		double Rise { get; set; }

		double Leading { get; set; }

		Matrix Transform { get; set; }

		IPen Pen { get; set; }

		IBrush Brush { get; set; }

		double Ascent { get; }

		double Descent { get; }

		/// <summary>
		/// Both encode checks return one-byte bools, and the single char crosses as a two-byte
		/// value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool CanEncodeChar([MarshalAs(UnmanagedType.U2)] char ch);

		[return: MarshalAs(UnmanagedType.U1)]
		bool CanEncodeString(string @string);

		/// <summary>
		/// Equal is a separate interface method, distinct from object.Equals, and takes another
		/// ITextStyle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool Equal(ITextStyle pStyle);
	}
}
