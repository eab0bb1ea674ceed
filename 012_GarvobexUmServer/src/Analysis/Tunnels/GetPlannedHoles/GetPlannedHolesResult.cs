/*
 * Wraps the geo-system planned holes returned by the planned holes handler for one tunnel.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles
{
    public class GetPlannedHolesResult
    {
        public GetPlannedHolesResult(IEnumerable<PlannedHoleInGeoSystem> holes)
        {
            Holes = holes;
        }

        public IEnumerable<PlannedHoleInGeoSystem> Holes { get; }
    }
}
