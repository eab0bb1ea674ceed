using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    /// <summary>
    /// Base of every event in an event log.
    /// </summary>
    public abstract class IredesEvent
    {
        public DateTime EventTime { get; set; }
    }
}
