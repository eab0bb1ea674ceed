/*
 * Base for machine status logs: shared header, report id, time span, operator, rig position and
 * engine hours. Each subclass implements Accept to route a visitor to its own Visit overload.
 */
using System;
using ValleVex.AcMath;

namespace ValleVex.Iredes.Entities.Iredes
{
    public abstract class IredesStatusLog
    {
        protected IredesStatusLog()
        {
            Header = new IredesHeader();
        }
        public IredesHeader Header { get; set; }
        public string ReportId { get; set; }
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }
        public string OperatorId { get; set; }
        public AcPoint DrillRigPosition { get; set; }
        public double EngineHours { get; set; }

        public abstract T Accept<T>(IIredesStatusLogVisitor<T> visitor);
    }
}
