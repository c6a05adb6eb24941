/*
 * Document information strings and the PDF version. Producer is read-only, and every other entry
 * can be set.
 */
namespace SX_PDF_LIB_NET;

public interface IDocumentInfo
{
    string Title { get; set; }
    string Author { get; set; }
    string Subject { get; set; }
    string Keywords { get; set; }
    string Creator { get; set; }
    string Producer { get; }
    PDF_Version PDFVersion { get; set; }
}
