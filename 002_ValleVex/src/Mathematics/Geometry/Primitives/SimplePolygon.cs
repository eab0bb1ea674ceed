using System.Collections.Generic;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    /// <summary>
    /// A polygon whose edges do not cross; the last vertex joins the first.
    /// </summary>
    public class SimplePolygon
    {
        private readonly IList<Point2D> _vertices;

        public SimplePolygon(IList<Point2D> vertices)
        {
            _vertices = vertices;
        }

        public double CalculateArea() => PolygonOperations.CalculateArea(_vertices);

        public bool IsClockwise() => PolygonOperations.IsClockwise(_vertices);

        /// <summary>
        /// True when all corners turn the same way; collinear corners are ignored, so three or
        /// fewer vertices and degenerate (flat) polygons count as convex.
        /// </summary>
        public bool IsConvex()
        {
            var count = _vertices.Count;
            var hasLeftTurn = false;
            var hasRightTurn = false;

            for (var i = 0; i < count; i++)
            {
                var p0 = _vertices[i];
                var p1 = _vertices[(i + 1) % count];
                var p2 = _vertices[(i + 2) % count];
                var cross = (p1 - p0).CrossProduct(p2 - p1);

                hasLeftTurn |= cross > 0;
                hasRightTurn |= cross < 0;
            }

            return !(hasLeftTurn && hasRightTurn);
        }
    }
}
