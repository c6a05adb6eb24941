/*
 * Rich-edit wrapper around a System.Drawing bitmap, with an interpolation switch marshalled as a
 * one-byte bool.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IBitmap : IBaseObject
	{
		System.Drawing.Bitmap Bitmap { get; set; }

		bool Interpolate { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
	}
}
