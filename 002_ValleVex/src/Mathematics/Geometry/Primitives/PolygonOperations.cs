/*
 * Computes signed and absolute polygon areas with the shoelace form Σ xᵢ·(yᵢ₊₁ − yᵢ₋₁), where a
 * negative sum means clockwise order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class PolygonOperations
    {
        public static double CalculateArea(IList<Point2D> simplePolygon)
        {
            // The sum equals twice the area, hence the division by 2.
            return Math.Abs(PolygonOperations.CalculateSignedArea(simplePolygon) / 2);
        }

        public static bool IsClockwise(this IList<Point2D> simplePolygon)
        {
            return CalculateSignedArea(simplePolygon) < 0.0;
        }

        /// <returns>
        /// It is negative for the clockwise polygons.
        /// </returns>
        public static double CalculateSignedArea(IList<Point2D> simplePolygon)
        {
            // Fewer than three vertices enclose no area.
            if (simplePolygon.Count <= 2)
            {
                return 0;
            }

            // Padding with the last vertex in front and the first vertex at the end lets every
            // original vertex see both neighbours. For the unit square (0,0),(1,0),(1,1),(0,1) the
            // terms are 0, 1, 1, 0, giving 2 and an area of 1.
            var vertices = new[] { simplePolygon.Last() }.Concat(simplePolygon).Concat(new[] { simplePolygon.First() }).ToList();

            var signedArea = 0.0;
            for (int i = 1; i < vertices.Count - 1; ++i)
            {
                signedArea += vertices[i].X * (vertices[i + 1].Y - vertices[i - 1].Y);
            }

            return signedArea;
        }
    }
}
