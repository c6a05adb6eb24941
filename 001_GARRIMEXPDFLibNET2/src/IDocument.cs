/*
 * Rich-edit document as a sequence of pages, addressed by ulong index, that can be inserted,
 * removed, fetched and released.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IDocument
	{
		void InsertPage(ulong iBeforePage, IPage pPage);

		void RemovePage(ulong uPageIndex);

		IPage GetPage(ulong uPageIndex);

		void Free();
	}
}
