/*
 * Printing surface with document and page start and end calls. StartPage returns either a GDI+
 * Graphics or an IntPtr. It takes a reference Graphics, an IntPtr device context with optional
 * bounds, or a width and height.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IPDFPrinter
{
    void StartDoc();
    System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef, PDF_Rect bounds);
    System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef);
    IntPtr StartPage(IntPtr hdcRef, PDF_Rect bounds);
    IntPtr StartPage(IntPtr hdcRef);
    IntPtr StartPage(double dWidth, double dHeight);
    /// <summary>
    /// The GDI+ variant sizes the page from a width and height, like the IntPtr overload above, but
    /// returns a Graphics.
    /// </summary>
    System.Drawing.Graphics StartGdiplusPage(double dWidth, double dHeight);
    /// <summary>
    /// EndPage takes progress reporting, while EndDoc takes no arguments.
    /// </summary>
    void EndPage(IProgress pProg);
    void EndDoc();
    /// <summary>
    /// Link detection is a one-byte marshalled flag, paired with a prefix string and a link design.
    /// </summary>
    bool DetectLinks { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    string LinksPrefix { get; set; }
    PDF_LinkDesign LinksDesign { get; set; }
}
