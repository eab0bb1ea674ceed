/*
 * Pairs a header with a report id, a logging time window and an ordered list of events. The
 * constructor leaves Header and Events non-null, but both can be replaced.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesEventLog
    {
        public IredesEventLog()
        {
            Header = new IredesHeader();
            Events = new List<IredesEvent>();
        }

        public IredesHeader Header { get; set; }

        public string ReportId { get; set; }

        public DateTime StartLogTime { get; set; }

        public DateTime EndLogTime { get; set; }

        public IList<IredesEvent> Events { get; set; }
    }
}
