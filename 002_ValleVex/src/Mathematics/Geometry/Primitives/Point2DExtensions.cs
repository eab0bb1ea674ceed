/*
 * Returns the area of the convex hull of the points by building the hull and measuring it as a
 * simple polygon.
 */
using System.Collections.Generic;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class Point2DExtensions
    {
        public static double CalculateConvexArea(this IEnumerable<Point2D> points)
        {
            return new SimplePolygon(AndrewsMonotoneChainConvexHullAlgorithm.FindConvexHull(points).Vertices).CalculateArea();
        }
    }
}
