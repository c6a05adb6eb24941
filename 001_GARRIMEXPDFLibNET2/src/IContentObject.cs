/*
 * Common contract for items placed in a drawing, extended by groups, paths, text and images. Each
 * item has a type, flags, a parent, an area, a transform, a clip object, a mask with a mask type
 * and tags, and it can draw itself onto a System.Drawing Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IContentObject : IBaseObject
	{
		PDF_RE_OBJECT_TYPE Type { get; }

		/// <summary>
		/// A ulong bit field; PDF_RE_OBJECT_FLAGS defines DisableDrawing as bit 1, which must be
		/// cast to ulong to be combined here.
		/// </summary>
		ulong Flags { get; set; }

		IContentObject Parent { get; }

		RectangleF RectArea { get; }

		Matrix Transform { get; set; }

		IContentObject Clip { get; set; }

		IDrawing Mask { get; set; }

		PDF_RE_MASK_TYPE MaskType { get; set; }

		ITag Tag { get; set; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool AddNestedTag(ITag pTag);

		[return: MarshalAs(UnmanagedType.U1)]
		bool RemoveNestedTag();

		void Draw(System.Drawing.Graphics graphics);
	}
}
