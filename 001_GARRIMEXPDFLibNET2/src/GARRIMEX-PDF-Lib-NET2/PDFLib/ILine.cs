/*
 * Line contract with start and end points, an ending style for each end, a width, and an interior
 * colour beside a read-only HasInterior flag. HasInterior's bool is marshalled as one byte.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface ILine
{
    PDF_Pos StartPoint { get; set; }
    PDF_Pos EndPoint { get; set; }
    PDF_LINE_ENDING_STYLE StartLineEndingStyle { get; set; }
    PDF_LINE_ENDING_STYLE EndLineEndingStyle { get; set; }
    double Width { get; set; }
    bool HasInterior { [return: MarshalAs(UnmanagedType.U1)] get; }
    PDF_Color InteriorColor { get; set; }
}
