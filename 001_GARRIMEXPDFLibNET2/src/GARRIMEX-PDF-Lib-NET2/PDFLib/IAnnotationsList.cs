/*
 * Membership set of annotations with attach, detach and an inclusion test; the test result is
 * marshalled as one byte.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IAnnotationsList
{
    void Attach(IAnnotation pItem);
    void Detach(IAnnotation pItem);
    [return: MarshalAs(UnmanagedType.U1)]
    bool InList(IAnnotation pItem);
}
