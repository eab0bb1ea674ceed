/*
 * Holds one drill hole's line in both the reference and geo coordinate systems, together with its
 * MWD samples. MwdSliceFactory reads the geo line and the samples, while the bounds extension
 * reads the reference line.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class MwdParameterHole
    {
        public MwdParameterHole(ReferenceSystemLine holeLineInReferenceSystem, GeoSystemLine holeLineInGeoSystem,
            IEnumerable<MwdSample> samples)
        {
            HoleLineInReferenceSystem = holeLineInReferenceSystem;
            HoleLineInGeoSystem = holeLineInGeoSystem;
            Samples = samples;
        }

        public ReferenceSystemLine HoleLineInReferenceSystem { get; }
        public GeoSystemLine HoleLineInGeoSystem { get; }
        /// <summary>
        /// Kept as the enumerable that was passed in; MwdSliceFactory enumerates it inside a sample
        /// delegate rather than at construction.
        /// </summary>
        public IEnumerable<MwdSample> Samples { get; }
    }
}
