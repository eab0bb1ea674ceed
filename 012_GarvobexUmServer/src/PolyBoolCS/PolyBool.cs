// Stand-in for the rest of the PolyBoolCS port (PolyBool, PointList, Point and the node types):
// the polygon difference is handed to Clipper2. It lives here, not in stubs/, because it takes
// this assembly's PolyBoolCS.Polygon.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace PolyBoolCS
{
    public struct Point
    {
        public double x;
        public double y;

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class PointList : List<Point>
    {
    }

    public class EventNode
    {
    }

    public class StatusNode
    {
    }

    public class PolyBool
    {
        /// <summary>
        /// The parts of the first polygon outside the second, one region per resulting ring
        /// (coordinates kept to 6 decimals).
        /// </summary>
        public Polygon difference(Polygon poly1, Polygon poly2)
        {
            var result = Clipper.Difference(ToPaths(poly1), ToPaths(poly2), FillRule.EvenOdd, 6);
            var regions = result.Select(path =>
            {
                var region = new PointList();
                region.AddRange(path.Select(p => new Point(p.x, p.y)));
                return region;
            });
            return new Polygon { regions = regions.ToList() };
        }

        private static PathsD ToPaths(Polygon polygon)
        {
            var paths = new PathsD();
            foreach (var region in polygon.regions)
            {
                var path = new PathD();
                path.AddRange(region.Select(p => new PointD(p.x, p.y)));
                paths.Add(path);
            }

            return paths;
        }
    }
}
