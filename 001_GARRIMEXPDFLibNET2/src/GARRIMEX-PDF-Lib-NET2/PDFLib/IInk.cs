/*
 * Ink annotation made of strokes, each a list of PDF_Pos points, with one StrokeWidth property for
 * the annotation.
 */
namespace SX_PDF_LIB_NET;

public interface IInk
{
    ulong StrokeCount { get; }
    double StrokeWidth { get; set; }

    /// <summary>
    /// Point counts are kept per stroke, and every point operation takes the stroke index before
    /// the point index.
    /// </summary>
    ulong GetPointCount(ulong uStrokeIndex);
    PDF_Pos GetPoint(ulong uStrokeIndex, ulong uPointIndex);
    void SetPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point);
    void InsertStroke(ulong uStrokeIndex);
    void InsertPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point);
    void RemoveStroke(ulong uStrokeIndex);
    void RemovePoint(ulong uStrokeIndex, ulong uPointIndex);
}
