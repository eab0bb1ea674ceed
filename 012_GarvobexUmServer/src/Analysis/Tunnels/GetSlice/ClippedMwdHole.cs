/*
 * Holds a start and an end 3D coordinate, set once in the constructor and exposed through get-only
 * properties.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetSlice
{
    public class ClippedMwdHole
    {
        public ClippedMwdHole(Coordinate3D startPoint, Coordinate3D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Coordinate3D StartPoint { get; }
        public Coordinate3D EndPoint { get; }
    }
}
