/*
 * Clips a segment to an axis-aligned rectangle by the Cohen–Sutherland method. Each endpoint gets
 * a region code, and the loop then acts on the two codes. It accepts when both codes are zero and
 * rejects when they share an outside bit. Otherwise it moves one outside endpoint onto a rectangle
 * edge and recomputes that endpoint's code. The result is Just the clipped segment or Nothing.
 */
using System;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry
{
    public static class CohenSutherlandLineClipping
    {
        public static Maybe<Line2D> Clip(Rectangle regionOfInterest, Line2D line)
        {
            var x0 = line.Point1.X;
            var y0 = line.Point1.Y;
            var x1 = line.Point2.X;
            var y1 = line.Point2.Y;

            var xMin = regionOfInterest.X;
            var yMin = regionOfInterest.Y;
            // Y is treated as the minimum, so "Bottom" means below Y and "Top" means above Y +
            // Height. Points lying exactly on an edge count as inside.
            var xMax = regionOfInterest.X + regionOfInterest.Width;
            var yMax = regionOfInterest.Y + regionOfInterest.Height;

            OutCode ComputeOutCode(double x, double y)
            {
                OutCode code = OutCode.Inside;

                // A point cannot be both left and right, or both below and above, so a code holds
                // at most one horizontal bit and one vertical bit.
                if (x < xMin)
                {
                    code |= OutCode.Left;
                }
                else if (x > xMax)
                {
                    code |= OutCode.Right;
                }

                if (y < yMin)
                {
                    code |= OutCode.Bottom;
                }
                else if (y > yMax)
                {
                    code |= OutCode.Top;
                }

                return code;
            }

            var outcode0 = ComputeOutCode(x0, y0);
            var outcode1 = ComputeOutCode(x1, y1);
            var accept = false;

            while (true)
            {
                if ((outcode0 | outcode1) == 0)
                {
                    accept = true;
                    break;
                }

                // Both endpoints are outside the same edge, so the segment cannot cross the
                // rectangle.
                if ((outcode0 & outcode1) != 0)
                {
                    break;
                }

                double x = 0;
                double y = 0;
                // When outcode0 is Inside, outcode1 must be nonzero here, because the accept test
                // has already failed.
                var outcodeOut = outcode0 != 0 ? outcode0 : outcode1;

                // The chosen endpoint has a Top or Bottom bit that the other endpoint lacks, so y1
                // differs from y0 and the division is defined. Example: clip (0,0)-(10,20) to
                // 0..10 × 0..10. The second endpoint is Top, giving x = 0 + 10·10/20 = 5 and y =
                // 10, and the segment (0,0)-(5,10) is then accepted.
                if ((outcodeOut & OutCode.Top) != 0)
                {
                    x = x0 + (x1 - x0) * (yMax - y0) / (y1 - y0);
                    y = yMax;
                }
                else if ((outcodeOut & OutCode.Bottom) != 0)
                {
                    x = x0 + (x1 - x0) * (yMin - y0) / (y1 - y0);
                    y = yMin;
                }
                else if ((outcodeOut & OutCode.Right) != 0)
                {
                    y = y0 + (y1 - y0) * (xMax - x0) / (x1 - x0);
                    x = xMax;
                }
                else if ((outcodeOut & OutCode.Left) != 0)
                {
                    y = y0 + (y1 - y0) * (xMin - x0) / (x1 - x0);
                    x = xMin;
                }

                // Only the endpoint that was moved needs its code refreshed before the next pass.
                if (outcodeOut == outcode0)
                {
                    x0 = x;
                    y0 = y;
                    outcode0 = ComputeOutCode(x0, y0);
                }
                else
                {
                    x1 = x;
                    y1 = y;
                    outcode1 = ComputeOutCode(x1, y1);
                }
            }

            if (accept)
            {
                return Maybe<Line2D>.Just(new Line2D(new Point2D(x0, y0), new Point2D(x1, y1)));
            }

            return Maybe<Line2D>.Nothing;
        }

        /// <summary>
        /// Inside is zero, so the comparisons with 0 test whether any outside bit is set.
        /// </summary>
        [Flags]
        private enum OutCode : byte
        {
            Inside = 0, // 0000
            Left = 1,   // 0001
            Right = 2,  // 0010
            Bottom = 4, // 0100
            Top = 8,    // 1000
        }
    }
}
