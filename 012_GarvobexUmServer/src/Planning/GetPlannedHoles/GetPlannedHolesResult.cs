/*
 * Result shape for the planned-holes query. It holds a list of PlannedHoleInGeoSystem, each with
 * the start and end coordinates that GetPlannedHolesHandler computed.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning.GetPlannedHoles
{
    public class GetPlannedHolesResult
    {
        public GetPlannedHolesResult(IList<PlannedHoleInGeoSystem> holes)
        {
            Holes = holes;
        }

        public IList<PlannedHoleInGeoSystem> Holes { get; }
    }

    public class PlannedHoleInGeoSystem
    {
        public Coordinate StartPoint { get; }
        public Coordinate EndPoint { get; }

        public PlannedHoleInGeoSystem(Coordinate startPoint, Coordinate endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }
}
