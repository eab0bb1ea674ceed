/*
 * Carries the converted points of one profile scan to the caller.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetProfileScan
{
    public class GetProfileScanResult
    {
        public GetProfileScanResult(IEnumerable<ScanPoint> points)
        {
            Points = points;
        }

        public IEnumerable<ScanPoint> Points { get; }
    }
}
