using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning.GetFixPoints
{
    /// <summary>
    /// The survey points of one tunnel, each with its name.
    /// </summary>
    public class GetFixPointsResult
    {
        public GetFixPointsResult(IEnumerable<FixPointInGeoSystem> points)
        {
            Points = points;
        }

        public IEnumerable<FixPointInGeoSystem> Points { get; }

        public class FixPointInGeoSystem
        {
            public FixPointInGeoSystem(Coordinate coordinate, string name)
            {
                Coordinate = coordinate;
                Name = name;
            }

            public Coordinate Coordinate { get; }

            public string Name { get; }
        }
    }
}
