/*
 * Wraps the filtered geo-system drilled holes returned by the drilled holes handler.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoles
{
    public class GetDrilledHolesResult
    {
        public GetDrilledHolesResult(IEnumerable<DrilledHoleInGeoSystem> drilledHoles)
        {
            DrilledHoles = drilledHoles;
        }

        public IEnumerable<DrilledHoleInGeoSystem> DrilledHoles { get; }
    }
}
