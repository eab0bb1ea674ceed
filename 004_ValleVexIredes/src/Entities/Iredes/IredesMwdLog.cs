/*
 * Holds a log of IredesMwdSample readings for one hole, with identifying strings, the log's time
 * span, sample spacing and drill method. Samples go in through AddSample and are read back through
 * Samples in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesMwdLog
    {
        private readonly List<IredesMwdSample> _samples;

        /// <summary>
        /// Header and DrillMethod get values here, so neither is null or unset before a parser
        /// fills them.
        /// </summary>
        public IredesMwdLog()
        {
            _samples = new List<IredesMwdSample>();
            Header = new IredesHeader();
            DrillMethod = DrillMethod.Unknown;
        }

        public virtual IredesHeader Header { get; set; }
        public string HoleId { get; set; }
        public string HoleName { get; set; }
        public string ReportId { get; set; }
        public string DrillPlanId { get; set; }
        public string QualityLogId { get; set; }
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }
        public double SampleDistance { get; set; }
        public DrillMethod DrillMethod { get; set; }

        /// <summary>
        /// The view wraps the live list, so it reflects later AddSample calls.
        /// </summary>
        public IEnumerable<IredesMwdSample> Samples => _samples;

        public void AddSample(IredesMwdSample sample)
        {
            _samples.Add(sample);
        }
    }
}
