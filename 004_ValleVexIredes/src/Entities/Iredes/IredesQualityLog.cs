/*
 * Holds a quality log for a drill plan: header, position data, time span, plan reference and a
 * list of holes appended through AddHole and read back through Holes in that order.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesQualityLog
    {
        readonly IList<IredesQualityLogHole> _holes;

        /// <summary>
        /// Header and PositionData are created here, so both are non-null until a caller replaces
        /// them.
        /// </summary>
        public IredesQualityLog()
        {
            _holes = new List<IredesQualityLogHole>();
            Header = new IredesHeader();
            PositionData = new PositionData();
        }

        public string ReportId { get; set; }
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }
        public string DrillPlanIdReference { get; set; }
        public IredesHeader Header { get; set; }
        public PositionData PositionData { get; set; }

        public IEnumerable<IredesQualityLogHole> Holes => _holes;

        public void AddHole(IredesQualityLogHole hole)
        {
            _holes.Add(hole);
        }
    }
}
