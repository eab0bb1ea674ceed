/*
 * One IREDES MWD sample: a time, a depth and a list of values.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Parsers.Mwd.Iredes
{
    public class IredesMwdSample
    {
        private readonly List<double> _values;

        public IredesMwdSample()
        {
            _values = new List<double>();
        }

        public DateTime TimeTag { get; set; }
        public double DepthTag { get; set; }
        public IEnumerable<double> Values
        {
            get => _values;
            // Setting Values appends to the held list instead of replacing it, so a second
            // assignment adds to the first.
            set => AddValues(value);
        }

        public void AddValues(IEnumerable<double> sampleValues)
            => _values.AddRange(sampleValues);
    }
}
