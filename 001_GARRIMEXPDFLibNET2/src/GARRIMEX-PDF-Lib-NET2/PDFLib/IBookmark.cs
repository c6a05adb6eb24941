/*
 * A single bookmark with a title, a destination, actions per event type and its own child
 * collection, so bookmarks nest into a tree.
 */
namespace SX_PDF_LIB_NET;

public interface IBookmark
{
    IBookmarks Childs { get; }
    string Title { get; set; }
    ILinkDest Destination { get; }

    IActions GetActions(PDF_EVENT_TYPE eType);
}
