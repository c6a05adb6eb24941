/*
 * Document collection with index-based Add and Remove, object-based AddDocument and
 * RemoveDocument, IndexOf lookup, and a resource directory setting.
 */
namespace SX_PDF_LIB_NET;

public interface IDocuments
{
    ulong Count { get; }

    ulong Add();
    void Remove(ulong iIndex);
    ulong IndexOf(IDocument pDoc);
    IDocument GetItem(ulong iIndex);
    IDocument AddDocument();
    void RemoveDocument(IDocument pDocument);
    void SetResDirectory(string sResDirectory);
}
