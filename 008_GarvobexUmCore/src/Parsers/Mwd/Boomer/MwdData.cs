/*
 * Ordered sample list whose first and last times and final depth are read from its end samples; a
 * last depth of 3450 mm gives 3.45 m.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class MwdData
    {
        public List<MwdLogDataSample> Samples { get; } = new List<MwdLogDataSample>();

        public DateTime FirstDateTime => Samples.First().SampleDate;
        public DateTime LastDateTime => Samples.Last().SampleDate;
        
        public double DepthInMeter => Samples.Last().HoleDepthInMillimeter * 0.001;
    }
}
