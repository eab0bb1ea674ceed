/*
 * Maps a section to a point on the tunnel line. Sections slightly before the first coordinate snap
 * to the first point, and sections slightly after the last coordinate snap to the last point.
 * Sections in between are interpolated linearly between table points. Both methods test the same
 * three ranges, so IsSectionOnTunnelLine is true exactly when GetCoordinate returns a value.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class TunnelCoordinateProvider
	{
		private readonly Point3DTableInterpolator _interpolator;
		private readonly TunnelCoordinateContainer _firstCoordinate;
		private readonly TunnelCoordinateContainer _lastCoordinate;
		private readonly Range _toleratedRangeBeforeTunnel;
		private readonly Range _toleratedRangeAfterTunnel;

		public TunnelCoordinateProvider(IList<TunnelCoordinateContainer> coordinates, double tolerance)
		{
			// Coordinates must be ordered by ascending section because the interpolator searches
			// them in order; an empty list throws inside the interpolator's constructor.
			_interpolator = new Point3DTableInterpolator(coordinates
				.Select(c => new TableInterpolator<Point3D>.Point(c.Section, c.Coordinate)).ToList());

			_firstCoordinate = coordinates.First();
			_lastCoordinate = coordinates.Last();

			// The ranges are half-open: with a first section of 100 and a tolerance of 0.0001,
			// [99.9999, 100) snaps to the first point, while 100 itself goes to the interpolator.
			_toleratedRangeBeforeTunnel = new Range(MinLimit.Inclusive(_firstCoordinate.Section - tolerance), MaxLimit.Exclusive(_firstCoordinate.Section));
			_toleratedRangeAfterTunnel = new Range(MinLimit.Exclusive(_lastCoordinate.Section), MaxLimit.Inclusive(_lastCoordinate.Section + tolerance));
		}

		public bool IsSectionOnTunnelLine(double section)
		{
			return _toleratedRangeBeforeTunnel.Contains(section) || 
			       _toleratedRangeAfterTunnel.Contains(section)  ||
				   _interpolator.Domain.Contains(section);
		}

		public Maybe<Point3D> GetCoordinate(double section)
		{
			// Checked before the interpolator so that tolerated sections outside its domain still
			// return an end point.
			if (_toleratedRangeBeforeTunnel.Contains(section))
			{
				return _firstCoordinate.Coordinate.ToJust();
			}

			if (_toleratedRangeAfterTunnel.Contains(section))
			{
				return _lastCoordinate.Coordinate.ToJust();
			}
			
			if (_interpolator.Domain.Contains(section))
			{
				return _interpolator.GetValue(section).ToJust();
			}

			return Maybe<Point3D>.Nothing;
		}
	}
}
