/*
 * Describes a transition action through style, duration, dimension, direction, angle and scale
 * values, each of them readable and writable.
 */
namespace SX_PDF_LIB_NET;

public interface IActionTrans : IAction
{
    int TransitionStyle { get; set; }
    double TransitionDuration { get; set; }
    int TransitionDimension { get; set; }
    int TransitionDirection { get; set; }
    double TransitionDirectionAngle { get; set; }
    double TransitionScale { get; set; }
}
