/*
 * Extends IredesHole with the drilled record of one hole: start and end times, sequence number,
 * average penetration rate, outcome status, stop count, an AutoMode for each drilling phase, GPS
 * quality, bit and operator.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesQualityLogHole : IredesHole
    {
        public DateTime StartHoleTime { get; set; }
        public DateTime EndHoleTime { get; set; }
        public int SequenceNumber { get; set; }
        public double AveragePenetrationRateInMetersPerSecond { get; set; }
        public DrilledHoleStatus Status { get; set; }
        public int NumberOfStops { get; set; }
        public AutoMode PositioningMode { get; set; }
        public AutoMode AnchoringMode { get; set; }
        public AutoMode CollaringMode { get; set; }
        public AutoMode DrillMode { get; set; }
        public AutoMode ActivationMode { get; set; }
        public GpsQuality GpsQuality { get; set; }
        public string DrillBitId { get; set; }
        public string OperatorName { get; set; }
        /// <summary>
        /// Nullable, so a missing tower angle or rock length stays distinct from zero.
        /// </summary>
        public double? TowerAngle { get; set; }
        public double? DrilledInRock { get; set; }
    }
}
