/*
 * A read-only, ulong-indexed image collection with a settable image format and a Refresh call.
 */
namespace SX_PDF_LIB_NET;

public interface IImages
{
    ulong Count { get; }
    PDF_ImageFormat Format { get; set; }

    IImageItem GetItem(ulong iIndex);
    void Refresh();
}
