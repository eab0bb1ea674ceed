/*
 * Couples a hole id and its 3D line with a sample sequence that is produced only on first access.
 */
using System;
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.Um.Core.Mwd
{
    public class MwdParameterHole
    {
        public string HoleId { get; }
        public Line3D HoleLineInGeoSystem { get; }
        public IEnumerable<MwdParameterSample> Samples => _getSamples.Value;
        private readonly Lazy<IEnumerable<MwdParameterSample>> _getSamples;

        public MwdParameterHole(string holeId, Line3D holeLineInGeoSystem, Func<IEnumerable<MwdParameterSample>> samples)
        {
            HoleId = holeId;
            HoleLineInGeoSystem = holeLineInGeoSystem;
            // Lazy runs the factory once, on the first read of Samples, and caches the returned
            // sequence; if that sequence is itself deferred, it is enumerated again on each use.
            _getSamples = new Lazy<IEnumerable<MwdParameterSample>>(samples);
        }
    }
}
