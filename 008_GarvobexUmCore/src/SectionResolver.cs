/*
 * Pairs coordinate containers with cumulative sections, starting at startSection and adding the
 * straight-line distance between each pair of neighbours. With fewer than two containers, each one
 * is paired with startSection unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class SectionResolver : ISectionResolver
	{
		public IEnumerable<(TCoordinateContainer, double)> Resolve<TCoordinateContainer>(double startSection, IList<TCoordinateContainer> coordinateContainers, System.Func<TCoordinateContainer, Point3D> getCoordinate)
		{
			if (coordinateContainers.Count < 2)
			{
				return coordinateContainers.Select(x => (x, startSection));
			}
			
			// E.g. points (0,0,0), (3,4,0) and (3,4,12) from section 100 give 105 and then 118.
			return coordinateContainers
				.Windowed(2)
				.Select(x => (x[1], getCoordinate(x[0]).DistanceTo(getCoordinate(x[1]))))
				.CumulativeAggregate((sum, x) => (x.Item1, sum.Item2 + x.Item2), (coordinateContainers.First(), startSection));
		}
	}
}
