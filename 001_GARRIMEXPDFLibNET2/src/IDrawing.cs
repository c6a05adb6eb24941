/*
 * Drawable area holding a collection of child content objects under a transform matrix. It can
 * import from and export to a raw PDF object handle, store private data under an application name,
 * and render itself onto a Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IDrawing : IBaseObject
	{
		RectangleF RectArea { get; set; }

		IContentObjectCollection Children { get; }

		Matrix Transform { get; set; }

		IntPtr GetPrivateData(string sAppName);

		void SetPrivateData(string sAppName, IntPtr hData);

		void Import(IntPtr hPDFObject);

		void Export(IntPtr hPDFObject);

		void Draw(System.Drawing.Graphics graphics);
	}
}
