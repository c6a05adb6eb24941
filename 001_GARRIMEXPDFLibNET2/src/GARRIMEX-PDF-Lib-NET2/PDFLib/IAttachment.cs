/*
 * Attachment with a path, a name and an icon type; GetData and SetData exchange its content
 * through a caller-supplied stream.
 */
namespace SX_PDF_LIB_NET;

public interface IAttachment
{
    string FilePath { get; set; }
    string Name { get; set; }
    PDF_ATTACHMENT_TYPE IconType { get; set; }

    void GetData(System.IO.Stream pData);
    void SetData(System.IO.Stream pData);
}
