/*
 * Ordered list of content objects, addressed by ulong index and used as the Children of IGroup and
 * IDrawing. Items can be looked up, added, inserted, moved, removed by index or reference, and
 * cleared.
 */
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IContentObjectCollection
	{
		ulong Count { get; }

		IContentObject GetItem(ulong index);

		ulong IndexOf(IContentObject pItem);

		ulong Add(IContentObject pItem);

		ulong Insert(ulong index, IContentObject pItem);

		[return: MarshalAs(UnmanagedType.U1)]
		bool Contains(IContentObject pItem);

		ulong Move(ulong from, ulong to);

		void Remove(ulong index);

		void Remove(IContentObject pItem);

		void Clear();
	}
}
