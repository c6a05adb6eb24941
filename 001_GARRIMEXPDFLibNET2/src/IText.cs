/*
 * Text content object: a character sequence with per-range styles, per-character kerning, line
 * starts, a text transform and a position. It is edited through append, insert, line-break, remove
 * and clear calls, and insert and line-break calls take a character index.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IText : IContentObject
	{
		ulong Length { get; }

		/// <summary>
		/// Accessor pair marked SpecialName; the char crosses as a two-byte unsigned value in both
		/// directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U2)]
		[SpecialName]
		char get_Char(ulong index);

		[SpecialName]
		void set_Char(ulong index, [MarshalAs(UnmanagedType.U2)] char ch);

		string Text { get; }

		[SpecialName]
		ITextStyle get_Style(ulong index);

		/// <summary>
		/// The setter takes a start index and a length, so one style covers a range, while the
		/// getter reads a single position.
		/// </summary>
		[SpecialName]
		void set_Style(ulong index, ulong len, ITextStyle pStyle);

		[SpecialName]
		double get_CharKerning(ulong index);

		[SpecialName]
		void set_CharKerning(ulong index, double dKerning);

		ulong LinesCount { get; }

		/// <summary>
		/// IndexerName publishes this read-only indexer as LineStart; it maps a line index, counted
		/// against LinesCount, to a ulong.
		/// </summary>
		[IndexerName("LineStart")]
		ulong this[ulong lineIndex] { get; }

		Matrix TextTransform { get; set; }

		PointF Position { get; set; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool AppendText(string text, ITextStyle pStyle);

		[return: MarshalAs(UnmanagedType.U1)]
		bool InsertText(ulong index, string text, ITextStyle pStyle);

		[return: MarshalAs(UnmanagedType.U1)]
		bool InsertLineBreak(ulong index);

		void RemoveText(ulong index, ulong len);

		void Clear();
	}
}
