/*
 * Holds a production log: header, report id, time span and a list of dated entries appended
 * through AddEntry and read back in that order through Entries.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Iredes.Entities.Iredes
{
    /// <summary>
    ///     <para>Domain object for an IRedes Production log</para>
    /// </summary>
    public class IredesProductionLog
    {
        /// <summary>
        /// Readonly fixes which list is used; only its contents grow, via AddEntry.
        /// </summary>
        readonly IList<IredesProductionLogEntry> _entries;

        /// <summary>
        /// Header starts as a new IredesHeader, so it is non-null until a caller replaces it.
        /// </summary>
        public IredesProductionLog()
        {
            Header = new IredesHeader();
            _entries = new List<IredesProductionLogEntry>();
        }

        public IredesHeader Header { get; set; }
        public string ReportId { get; set; }
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }

        public IEnumerable<IredesProductionLogEntry> Entries => _entries;

        public void AddEntry(IredesProductionLogEntry logEntry)
        {
            _entries.Add(logEntry);
        }
    }
}
