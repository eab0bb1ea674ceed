/*
 * Turns a closed contour of ArcPoints into plain 2D points. Each vertex is paired with the next to
 * form an AcLine that carries the start vertex's radius and direction. Arcs are replaced by the
 * library splitter's points within the configured maximum deviation. Straight segments contribute
 * only their start point.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public class ArcSplitter : IArcSplitter
    {
        private readonly IContourSplitSettings _contourSplitSettings;
        private readonly ValleVex.AcMath.Calculators.ArcSplitter _arcSplitter;

        public ArcSplitter(IContourSplitSettings contourSplitSettings)
        {
            _contourSplitSettings = contourSplitSettings;
            _arcSplitter = new ValleVex.AcMath.Calculators.ArcSplitter();
        }

        public IEnumerable<Point2D> SplitArcs(IReadOnlyList<ArcPoint> contourPoints)
        {
            // The modulo wraps the last vertex back to the first, so 3 points give pairs (0,1),
            // (1,2), (2,0). An empty list yields nothing, because Range(0, 0) never runs the
            // modulo. The query is deferred, so each enumeration splits again.
            var res = Enumerable.Range(0, contourPoints.Count)
                .Select(index => new {Start = contourPoints[index], End = contourPoints[(index + 1) % contourPoints.Count]})
                .Select(line => new AcLine(line.Start.X, line.Start.Y, line.End.X, line.End.Y, line.Start.Radius, line.Start.Clockwise))
                .SelectMany(line => line.IsArc ? Split(line) : line.StartPoint.AsList())
                .Select(point => new Point2D(point.X, point.Y));

            return res;
        }

        private List<AcPoint> Split(AcLine line)
        {
            var points = _arcSplitter.Split(line, _contourSplitSettings.MaxDeviationError).Points;
            // Drops the last returned point, so an arc, like a straight segment, leaves its end to
            // the next segment.
            return points.Take(points.Count - 1).ToList();
        }
    }
}
