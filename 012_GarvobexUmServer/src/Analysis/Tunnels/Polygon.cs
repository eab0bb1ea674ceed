/*
 * Represents a closed 2D polygon built from an ordered vertex list, with area and edges computed
 * on first access and then cached. Creation goes through Create, which refuses fewer than three
 * vertices, so edge building never sees an empty list. An extension finds where an infinite line
 * crosses the edges and pairs each hit point with its edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class Polygon
    {
        private readonly Lazy<double> _area;
        private readonly Lazy<IReadOnlyList<Line2D>> _edges;

        /// <summary>
        /// Returns Nothing for fewer than three vertices; the list is stored as given.
        /// </summary>
        public static Maybe<Polygon> Create(IReadOnlyList<Point2D> vertices)
        {
            return vertices.Count >= 3
                ? new Polygon(vertices).ToJust()
                : Maybe<Polygon>.Nothing;
        }

        private Polygon(IReadOnlyList<Point2D> vertices)
        {
            Vertices = vertices;
            _area = new Lazy<double>(() => PolygonOperations.CalculateArea(Vertices.ToList()));
            _edges = new Lazy<IReadOnlyList<Line2D>>(CreateEdges);
        }

        public IReadOnlyList<Point2D> Vertices { get; }

        public IReadOnlyList<Line2D> Edges => _edges.Value;
        public double Area => _area.Value;

        /// <summary>
        /// Appending the first vertex closes the loop, so vertices A, B and C give the edges AB, BC
        /// and CA, and the edge count equals the vertex count.
        /// </summary>
        private IReadOnlyList<Line2D> CreateEdges()
        {
            return Vertices.Concat(Vertices.First().AsList())
                .Windowed(2).Select(vertices => new Line2D(vertices[0], vertices[1])).ToList();
        }
    }

    public static class PolygonExtensions
    {
        /// <summary>
        /// Edges whose GetIntersectionPoint yields Nothing are left out, and hits come back in edge
        /// order.
        /// </summary>
        public static IEnumerable<(Point2D, Line2D)> GetIntersections(this Polygon polygon, InfiniteLine2D line)
        {
            return polygon.Edges
                .Choose(edge => edge.GetIntersectionPoint(line).Map(position => (position, edge)));
        }
    }
}
