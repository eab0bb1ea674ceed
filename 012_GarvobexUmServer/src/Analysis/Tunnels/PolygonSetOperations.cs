/*
 * Subtracts one polygon from another with the PolyBool library and turns each resulting region
 * back into a domain Polygon. ComputeDifference converts both inputs to single-region PolyBool
 * polygons and runs difference. ToPolygons then maps each output region through ToPolygon, which
 * makes the winding clockwise and rotates the vertex list to start at the leftmost, then lowest,
 * vertex. Each region becomes a Maybe<Polygon>, and Choose gathers them into the returned
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;
using PolyBoolCS;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class PolygonSetOperations
    {
        public static IEnumerable<Polygon> ComputeDifference(Polygon polygonOne, Polygon polygonTwo)
        {
            var polyBool = new PolyBool();
            var polyBoolPolygon = polyBool.difference(ToPolyBoolPolygon(polygonOne), ToPolyBoolPolygon(polygonTwo));
            return ToPolygons(polyBoolPolygon);
        }

        /// <summary>
        /// Only the vertex ring becomes a region, as one PointList with X and Y copied point by
        /// point.
        /// </summary>
        private static PolyBoolCS.Polygon ToPolyBoolPolygon(Polygon polygon)
        {
            var pointList = new PointList();

            pointList.AddRange(polygon.Vertices.Select(v => new Point(v.X, v.Y)));

            return new PolyBoolCS.Polygon { regions = new List<PointList> { pointList } };
        }

        private static IEnumerable<Polygon> ToPolygons(PolyBoolCS.Polygon polygon)
        {
            return polygon.regions.Choose(ToPolygon);
        }

        private static Maybe<Polygon> ToPolygon(PointList region)
        {
            var poly = region.Select(p => new Point2D(p.x, p.y)).ToList();

            // Forcing clockwise winding gives every result polygon the same orientation, whatever
            // PolyBool returns.
            if (!poly.IsClockwise())
            {
                poly.Reverse();
            }

            return Polygon.Create(Reorder(poly).ToList());
        }

        // Reorder so that we start with the left most point (and bottom point in case of more than one)
        private static IEnumerable<Point2D> Reorder(IList<Point2D> polygon)
        {
            var first = polygon.OrderBy(p => p.X)
                               .ThenBy(p => p.Y)
                               .First();

            // IndexOf returns the first equal vertex, so if a coordinate repeats, the earliest
            // occurrence becomes the start.
            var startIndex = polygon.IndexOf(first);

            for (var i = 0; i < polygon.Count; i++)
            {
                // The modulo wraps past the end: with 5 vertices and startIndex 3 the indices are
                // 3, 4, 0, 1, 2.
                yield return polygon[(startIndex + i) % polygon.Count];
            }
        }
    }
}
