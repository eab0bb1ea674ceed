/*
 * Plain holders: a parsed tunnel name with its coordinates, kept as the given enumerable, and a
 * Section pairing an AcPoint with a camber.
 */
using System.Collections.Generic;
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class TunnelParseResult
	{
		public TunnelParseResult(string tunnelName, IEnumerable<Point3D> coordinates)
		{
			TunnelName = tunnelName;
			Coordinates = coordinates;
		}

		public string TunnelName { get; }
		public IEnumerable<Point3D> Coordinates { get; }
	}

	public class Section
	{
		public Section(double x, double y, double z, double camber)
		{
			Coordinate = new AcPoint(x, y, z);
			// Camber is kept in degrees here; TunnelSectionMatrixCreator converts it to radians.
			Camber = camber;
		}
		public AcPoint Coordinate { get; }
		public double Camber { get; }
	}
}
