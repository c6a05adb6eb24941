/*
 * Declares an empty value type named PointF with sequential layout and an explicit size of 8
 * bytes.
 */
using System.Runtime.InteropServices;

namespace Gdiplus
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PointF
    {
    }
}
