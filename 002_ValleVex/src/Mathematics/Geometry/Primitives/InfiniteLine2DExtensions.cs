/*
 * Extension helpers for infinite lines of the form A·x + B·y = C: y as a function of x, rectangle
 * clipping and line-line intersection.
 */
using System;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class InfiniteLine2DExtensions
    {
        public delegate double fx(double x);

        /// <summary>
        /// Solves for y = (C − A·x)/B. For example, A = 1, B = 2, C = 4 at x = 2 gives 1. Vertical
        /// lines (B = 0) have no such function.
        /// </summary>
        public static Maybe<fx> Y(this InfiniteLine2D line)
        {
            if (IsParallelToYAxis(line))
            {
                return Maybe<fx>.Nothing;
            }

            return Maybe<fx>.Just(x => (line.C - line.A * x) / line.B);
        }

        public static Maybe<Line2D> Clip(this InfiniteLine2D line, Rectangle regionOfInterest)
        {
            // RectangleExtensions does the clipping and is handed the line-line intersection as a
            // delegate.
            return RectangleExtensions.Clip(line, regionOfInterest, (l1, l2) => l1.GetIntersectionPoint(l2));
        }

        public static Maybe<Point2D> GetIntersectionPoint(this InfiniteLine2D line1, InfiniteLine2D line2)
        {
            return InfiniteLineIntersection.GetIntersectionPoint(line1, line2);
        }

        private static bool IsParallelToYAxis(this InfiniteLine2D line)
        {
            // This is an exact comparison, so a tiny nonzero B still counts as non-vertical.
            return line.B.Equals(0);
        }
    }
}
