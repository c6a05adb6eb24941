// Stand-in for the native engine SX_PDF_LIB: bookmarks (the outline) and actions.
using System;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    internal static unsafe partial class Engine
    {
        internal static IBookmarks* Bookmarks(IDocument* pDoc) { throw new NotImplementedException(); }

        internal static IActions* Actions(void* pOwner, PDF_EVENT_TYPE eType) { throw new NotImplementedException(); }

        internal static void* NewList() { throw new NotImplementedException(); }

        internal static void ListAttach(void* pList, void* pItem) { throw new NotImplementedException(); }

        internal static void ListDetach(void* pList, void* pItem) { throw new NotImplementedException(); }

        internal static bool ListInList(void* pList, void* pItem) { throw new NotImplementedException(); }
    }
}
