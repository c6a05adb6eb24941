/*
 * Content object holding a child collection. Ungroup takes a target collection, an index and a
 * check-only flag, and returns a one-byte bool.
 */
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IGroup : IContentObject
	{
		IContentObjectCollection Children { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool Ungroup(IContentObjectCollection pCollection, ulong index, [MarshalAs(UnmanagedType.U1)] bool bCheckOnly);
	}
}
