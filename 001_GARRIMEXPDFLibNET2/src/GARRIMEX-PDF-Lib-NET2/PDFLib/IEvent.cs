/*
 * Read-only event record: its type, the page index, and the annotation, form field, bookmark or
 * action involved, plus IntPtr source and action handles.
 */
using System;
namespace SX_PDF_LIB_NET
{
    public interface IEvent
    {
        PDF_EVENT_TYPE Type { get; }
        ulong PageIndex { get; }
        IAnnotation Annotation { get; }
        IFieldItem FormField { get; }
        IBookmark Bookmark { get; }
        IAction Action { get; }
        IntPtr SourceHandle { get; }
        IntPtr ActionHandle { get; }
    }
}
