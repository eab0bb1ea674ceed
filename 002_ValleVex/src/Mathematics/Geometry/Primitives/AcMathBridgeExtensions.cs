/*
 * Converts 2-D primitives to AcMath types; ToAcLine goes through ToAcPoint, so both ends of the
 * line get Z = 0.
 */
using ValleVex.AcMath;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class AcMathBridgeExtensions
    {
        public static AcLine ToAcLine(this Line2D line)
        {
            // Keeps the segment's direction: Point1 becomes the first AcPoint.
            return new AcLine(line.Point1.ToAcPoint(), line.Point2.ToAcPoint());
        }

        /// <summary>
        /// The point in the XY plane (Z = 0).
        /// </summary>
        public static AcPoint ToAcPoint(this Point2D point)
        {
            return new AcPoint(point.X, point.Y, 0);
        }
    }
}
