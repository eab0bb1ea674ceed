/*
 * A tunnel line that is built only through Create, which checks the coordinate count first.
 */
using System.Collections.Generic;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Planning;

public class PlanningTunnelLine : TunnelLine
{
    public static Result<PlanningTunnelLine> Create(SectionNumber startSection, IList<GeoSystemCoordinate> coordinates)
    {
        // Fewer than two coordinates yields an error result instead of the exception the base
        // constructor throws; the private constructor keeps callers on this path.
        return coordinates.Count >= 2
            ? Result<PlanningTunnelLine>.Ok(new PlanningTunnelLine(startSection, coordinates))
            : Result<PlanningTunnelLine>.Error(Error.TunnelLineMustHaveTwoCoordinates);
    }

    private PlanningTunnelLine(SectionNumber startSection, IList<GeoSystemCoordinate> coordinates)
        : base(startSection, coordinates)
    {
    }
}
