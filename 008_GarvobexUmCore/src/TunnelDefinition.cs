/*
 * Describes a tunnel by its polyline and start section and answers position queries along it.
 * Sections are resolved through the injected resolver on first use, and the coordinate provider is
 * built from those, so both are computed once. The tunnel line list must therefore not change
 * after the first query. GetPose returns the point at a section together with the direction
 * towards the next tunnel point. At the end section it uses the direction of the final segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class TunnelDefinition
	{
		private readonly ISectionResolver _sectionResolver;
		private readonly Lazy<TunnelCoordinateProvider> _coordinateProvider;
		private readonly Lazy<List<TunnelCoordinateContainer>> _coordinatesWithSections;

		/// <summary>
		/// Used both for snapping sections just outside the line to its end points and for
		/// recognising the end section in GetPose.
		/// </summary>
		private const double SectionTolerance = 0.0001;

		public TunnelDefinition(ISectionResolver sectionResolver, double startSection, List<Point3D> tunnelLine)
		{
			_sectionResolver = sectionResolver;
			StartSection = startSection;
			TunnelLine = tunnelLine;
			_coordinatesWithSections = new Lazy<List<TunnelCoordinateContainer>>(GetCoordinatesWithSections);
			_coordinateProvider = new Lazy<TunnelCoordinateProvider>(() => new TunnelCoordinateProvider(CoordinatesWithSections, SectionTolerance));
		}

		public List<Point3D> TunnelLine { get; }
		public double StartSection { get; }

		/// <summary>
		/// With no coordinates, LastOrDefault yields null and the end falls back to StartSection.
		/// </summary>
		public double EndSection => CoordinatesWithSections.LastOrDefault()?.Section ?? StartSection;
		public List<TunnelCoordinateContainer> CoordinatesWithSections => _coordinatesWithSections.Value;
		
		private TunnelCoordinateProvider CoordinateProvider => _coordinateProvider.Value;

		/// <summary>
		/// Get the position (vector + point) of a section on the tunnel line
		/// </summary>
		public (Vector3D, Point3D) GetPose(double section)
		{
			// The end needs its own case because no later point exists for the search below; this
			// branch needs at least two coordinates.
			if (section.IsWithinEpsilonOf(EndSection, SectionTolerance))
			{
				var lastPoint = CoordinatesWithSections[CoordinatesWithSections.Count - 2];
				var currentPoint = CoordinatesWithSections.Last();
				
				return (lastPoint.Coordinate.DirectionTo(currentPoint.Coordinate), currentPoint.Coordinate);
			}
			
			var thisPoint = GetPointOnTunnelLine(section);
			// The next point is the first table point strictly beyond the section, so at an exact
			// table section the direction follows the next segment.
			var nextPoint = CoordinatesWithSections.First(x => x.Section > section).Coordinate;
			
			return (thisPoint.DirectionTo(nextPoint), thisPoint);
		}

		public bool IsSectionOnTunnelLine(double section)
		{
			return CoordinateProvider.IsSectionOnTunnelLine(section);
		}

		public Point3D GetPointOnTunnelLine(double section)
		{
			// Sections off the line, even beyond the tolerance, raise an exception instead of
			// returning nothing.
			return CoordinateProvider.GetCoordinate(section).Fold(c => c, () => throw new SectionOutOfRangeOfTunnelLineException(section, StartSection, EndSection));
		}

		private List<TunnelCoordinateContainer> GetCoordinatesWithSections()
		{
			// The identity selector lets the tunnel points themselves serve as the containers
			// passed to the resolver.
			return _sectionResolver.Resolve(StartSection, TunnelLine, x => x).Select(x => new TunnelCoordinateContainer(x.Item1, x.Item2)).ToList();
		}
	}
}
