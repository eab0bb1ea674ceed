/*
 * Decides whether a point lies in a polygon by summing the signed angles the point sees across
 * each edge, which is a winding test. A sum near zero means outside. Points on a vertex or on an
 * edge return true early.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class PointInsidePolygonCalculator
    {
        public static bool IsPointInPolygon(AcPoint point, IList<AcPoint> polygon)
        {
            // At least three vertices are required; fewer throw an ArgumentException.
            if (polygon.Count < 3)
            {
                throw new ArgumentException(
                    "Polygon must be made up of at least three vertices.",
                    "polygon");
            }

            var sum = 0.0;

            foreach (var lineSegment in GetLineSegments(polygon))
            {
                var vec1 = lineSegment.Item1 - point;
                var vec2 = lineSegment.Item2 - point;

                // Point and vertice matches = point in polygon
                if (vec1.Length.IsWithinEpsilonOf(0) || vec2.Length.IsWithinEpsilonOf(0))
                {
                    return true;
                }

                var angle = vec2.GetAngleInXYplane() - vec1.GetAngleInXYplane();
                // Wrapping the angle into (-π, π] keeps each step as the short turn between the
                // two vectors. The sum then counts whole turns around the point.
                angle = AcCalculations2D.AdjustAngleToMinus179And180Radians(angle); // To avoid mod-stuff

                // If next angle is 180 degrees, point is just on the lineSegment
                if (Math.Abs(angle).IsWithinEpsilonOf(Math.PI))
                {
                    return true;
                }

                sum += angle;
            }

            // Rounding the sum makes an outside point's sum of about 0 give exactly 0. An inside
            // point sums to about ±2π, which rounds to ±6.
            if (Math.Round(sum).IsWithinEpsilonOf(0))
            {
                return false;
            }

            return true;
        }

        private static IEnumerable<Tuple<AcPoint, AcPoint>> GetLineSegments(IList<AcPoint> polygon)
        {
            for (var i = 0; i < polygon.Count; i++)
            {
                // The modulo closes the polygon: the last edge runs from the final vertex back to
                // vertex 0.
                yield return Tuple.Create(polygon[i], polygon[(1 + i) % polygon.Count]);
            }
        }
    }
}
