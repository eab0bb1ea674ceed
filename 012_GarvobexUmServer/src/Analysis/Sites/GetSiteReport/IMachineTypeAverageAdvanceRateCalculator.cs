/*
 * Computes, across the given tunnels, an average advance rate in meters per day for each machine
 * type.
 */
using System.Collections.Generic;
using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
    public interface IMachineTypeAverageAdvanceRateCalculator
    {
        MachineTypeAdvanceRateResult[] GetAverageAdvanceRateInMetersPerDayByMachineType(IEnumerable<Tunnel> tunnels);
    }
}
