/*
 * Base contract for rich-edit objects: a name, checks for changes to the object and its children,
 * cloning, and release through Free.
 */
using System.Runtime.InteropServices;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IBaseObject
	{
		string ObjectName { get; set; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool IsModified();

		[return: MarshalAs(UnmanagedType.U1)]
		bool IsChildrenModified();

		IBaseObject Clone();

		void Free();
	}
}
