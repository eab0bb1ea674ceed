/*
 * Wraps the projected bolt holes returned by the bolt report, storing the sequence exactly as it
 * is passed in.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport
{
    public class GetBoltReportResult
    {
        public GetBoltReportResult(IEnumerable<ProjectedBoltHole> projectedBolts)
        {
            ProjectedBolts = projectedBolts;
        }

        public IEnumerable<ProjectedBoltHole> ProjectedBolts { get; }
    }
}
