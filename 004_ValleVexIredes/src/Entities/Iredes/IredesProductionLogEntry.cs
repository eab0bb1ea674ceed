/*
 * One dated row of production figures: metres and holes drilled, average penetration rate,
 * percussion, run and tram times as TimeSpan, and fuel use.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    /// <summary>
    ///     <para>Domain object for an entry in the Production log</para>
    /// </summary>
    public class IredesProductionLogEntry
    {
        public DateTime Date { get; set; }
        public double MetersDrilled { get; set; }
        public int HolesDrilled { get; set; }
        /// <summary>
        /// The unit is metres per second.
        /// </summary>
        public double AveragePenetrationRateInMetersPerSecond { get; set; }
        public TimeSpan PercussionTime { get; set; }
        public TimeSpan RunTime { get; set; }
        public TimeSpan TramTime { get; set; }
        public double FuelConsumptionInLiters { get; set; }
    }
}
