/*
 * Holds the holes of a round after they are converted to geo-system coordinates.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class DrilledRoundInGeoSystem
    {
        public DrilledRoundInGeoSystem(IEnumerable<DrilledHoleInGeoSystem> holes)
        {
            Holes = holes;
        }

        public IEnumerable<DrilledHoleInGeoSystem> Holes { get; }
    }
}
