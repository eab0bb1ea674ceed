/*
 * Immutable pairing of a tunnel-line point with its section, the distance along the line.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class TunnelCoordinateContainer
	{
		public Point3D Coordinate { get; }
		public double Section { get; }

		public TunnelCoordinateContainer(Point3D coordinate, double section)
		{
			Coordinate = coordinate;
			Section = section;
		}
	}
}
