/*
 * Immutable 2D contour point with an optional radius that defaults to zero.
 */
namespace Garvobex.Um.Core
{
	public class ProjectorContourPoint
	{
		public ProjectorContourPoint(double x, double y, double radius = 0)
		{
			X = x;
			Y = y;
			Radius = radius;
		}

		public double X { get; }
		public double Y { get; }
		public double Radius { get; }
	}
}
