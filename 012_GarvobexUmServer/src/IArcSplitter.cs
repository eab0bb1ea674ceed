/*
 * Turns a list of contour arc points into a sequence of plain 2D points.
 */
using System.Collections.Generic;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public interface IArcSplitter
    {
        IEnumerable<Point2D> SplitArcs(IReadOnlyList<ArcPoint> contourPoints);
    }
}
