/*
 * Contract that resolves items of any type against a start section and yields each item paired
 * with a distance error. A caller-supplied delegate reads each item's Point3D.
 */
using System;
using System.Collections.Generic;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
    public interface ISectionResolver
    {
        IEnumerable<(TCoordinateContainer item, double distanceError)> Resolve<TCoordinateContainer>(
            double startSection,
            IList<TCoordinateContainer> coordinateContainers,
            Func<TCoordinateContainer, Point3D> getCoordinate);
    }
}
