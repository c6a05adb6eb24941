/*
 * A link with a read-only destination and a settable design; GetNonRectArea returns its
 * non-rectangular area as a selection.
 */
namespace SX_PDF_LIB_NET;

public interface ILink
{
    ILinkDest Destination { get; }
    PDF_LinkDesign Design { get; set; }

    ISelection GetNonRectArea();
}
