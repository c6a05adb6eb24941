/*
 * Image entry with a settable format and System.Drawing bitmap, and a read-only width and height.
 */
namespace SX_PDF_LIB_NET;

public interface IImageItem
{
    PDF_ImageFormat Format { get; set; }
    System.Drawing.Bitmap Bitmap { get; set; }
    ulong Width { get; }
    ulong Height { get; }
}
