/*
 * Computes the 2D bounding rectangle of a set of holes in the reference system, using both
 * endpoints of each hole line and keeping only their X and Y.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class MwdParameterHoleExtensions
    {
        /// <summary>
        /// Each hole contributes two points, so three holes give six points to GetBounds.
        /// </summary>
        public static Maybe<Rectangle> GetReferenceSystemBounds(this IEnumerable<MwdParameterHole> holes)
        {
            return holes
                .SelectMany(h => new[] { h.HoleLineInReferenceSystem.StartPoint, h.HoleLineInReferenceSystem.EndPoint })
                .Select(point => new Point2D(point.X, point.Y))
                .ToList()
                .GetBounds();
        }
    }
}
