/*
 * Common surface of an annotation: its type, a read-only markup flag, area, text, ID, time and
 * flags, plus action lists per event type and a canvas.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IAnnotation
{
    PDF_ANNOTATION_TYPE AnnotationType { get; }
    /// <summary>
    /// IsMarkup has only a getter, and its bool is marshalled as one byte.
    /// </summary>
    bool IsMarkup { [return: MarshalAs(UnmanagedType.U1)] get; }
    PDF_Rect RectArea { get; set; }
    string Text { get; set; }
    string ID { get; set; }
    DateTime Time { get; set; }
    ulong Flags { get; set; }

    IActions GetActions(PDF_EVENT_TYPE eType);
    IPDFCanvas GetCanvas();
}
