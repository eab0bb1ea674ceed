/*
 * Request body shapes for adding a drill plan: a name and a list of holes. Each hole is a straight
 * line from a start Coordinate to an end Coordinate in the geo system. HoleLine is also reused by
 * the tunnel creation request.
 */
namespace Garvobex.Um.Server.Planning.AddDrillPlan
{
    using System.Collections.Generic;

    public class AddDrillPlanRequest
    {
        public AddDrillPlanRequest(string name, IList<HoleLine> holes)
        {
            Name = name;
            Holes = holes;
        }

        public string Name { get; }

        public IList<HoleLine> Holes { get; }
    }

    public class HoleLine
    {
        public HoleLine(Coordinate startPointInGeoSystem, Coordinate endPointInGeoSystem)
        {
            StartPointInGeoSystem = startPointInGeoSystem;
            EndPointInGeoSystem = endPointInGeoSystem;
        }

        public Coordinate StartPointInGeoSystem { get; }

        public Coordinate EndPointInGeoSystem { get; }
    }
}
