/*
 * Holds an original 2D point, a projected 2D point, a distance along a contour and an inside flag,
 * all fixed by the constructor and only read afterwards.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetSlice
{
    public class ContourProjection
    {
        public ContourProjection(Point2D originalPoint, Point2D projectedPoint, double distanceAlongContour, bool isOriginalPointInside)
        {
            OriginalPoint = originalPoint;
            ProjectedPoint = projectedPoint;
            DistanceAlongContour = distanceAlongContour;
            IsOriginalPointInside = isOriginalPointInside;
        }

        public Point2D OriginalPoint { get; }
        public Point2D ProjectedPoint { get; }
        /// <summary>
        /// Stored as given; nothing here checks its range.
        /// </summary>
        public double DistanceAlongContour { get; }
        public bool IsOriginalPointInside { get; }
    }
}
