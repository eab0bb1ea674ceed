/*
 * Builds the convex hull of a point set with the monotone chain method. Points are deduplicated
 * and sorted lexicographically, and then a lower chain and an upper chain are built on two stacks;
 * each stack pops its top while that point makes a clockwise or straight turn with the incoming
 * point. Enumerating the upper stack and then the lower stack walks the hull clockwise, so the
 * joined sequence is reversed to give the counterclockwise order that
 * CounterclockwiseConvexPolygon checks on construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Comparison;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry
{
    public static class AndrewsMonotoneChainConvexHullAlgorithm
    {
        public static CounterclockwiseConvexPolygon FindConvexHull(IEnumerable<Point2D> points)
        {
            var p = points.Distinct().OrderBy(x => x, new LexicoGraphicalPoint2DComparer()).ToList();

            bool IsClockwiseOrCollinear(Point2D o, Point2D i, Point2D k)
            {
                var v1 = i - o;
                var v2 = k - o;

                // A cross product of zero counts as a turn to drop, so collinear points on an edge
                // are removed and only corner vertices remain.
                return v1.CrossProduct(v2) <= 0;
            }

            // With zero or one distinct point there is no chain to build. Two points still work:
            // they end up as [a] and [b] after the pops and come out as a, b.
            if (p.Count <= 1)
            {
                return new CounterclockwiseConvexPolygon(p);
            }

            var lowerHull = new Stack<Point2D>();
            foreach (var point2D in p.ToList())
            {
                while (lowerHull.Count >= 2 && IsClockwiseOrCollinear(lowerHull.Second(), lowerHull.First(), point2D))
                {
                    lowerHull.Pop();
                }

                lowerHull.Push(point2D);
            }

            var upperHull = new Stack<Point2D>();
            foreach (var point2D in p.AsEnumerable().Reverse().ToList())
            {
                while (upperHull.Count >= 2 && IsClockwiseOrCollinear(upperHull.Second(), upperHull.First(), point2D))
                {
                    upperHull.Pop();
                }

                upperHull.Push(point2D);
            }

            lowerHull.Pop(); // last point of the lower hull is the first point of the upper hull and vice versa.
            upperHull.Pop();

            return new CounterclockwiseConvexPolygon(upperHull.Concat(lowerHull).Reverse().ToList());
        }
    }
}
