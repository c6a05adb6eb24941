/*
 * Indexed annotation collection. Add creates an item by annotation type, and AddControl creates
 * one tied to a field name. Items can be found by index or by an IntPtr handle.
 */
using System;
namespace SX_PDF_LIB_NET;

public interface IAnnotations
{
    ulong Count { get; }

    ulong Add(PDF_ANNOTATION_TYPE eType);
    ulong AddControl(string sFieldName, PDF_CONTROL_TYPE eType);
    IAnnotation GetItem(ulong iIndex);
    ulong IndexOf(IAnnotation pAction);
    void Remove(ulong iIndex);
    IAnnotation GetItemByHandle(IntPtr hAnnotation);
    PDF_ANNOTATION_TYPE GetItemType(ulong iIndex);
}
