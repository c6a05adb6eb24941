/*
 * Describes a comment item by its icon type and a settable name.
 */
namespace SX_PDF_LIB_NET;

public interface IComment
{
    PDF_COMMENT_TYPE IconType { get; set; }
    string Name { get; set; }
}
