/*
 * Adds PitViper-specific figures to the status log: machine state, hour meters as TimeSpan,
 * accumulated hole length, power use and tank levels.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class PitViperStatusLog : IredesStatusLog
    {
        public IredesPitViperMachineState MachineState { get; set; }
        public TimeSpan RotationHours { get; set; }
        public TimeSpan MachineHours { get; set; }
        public TimeSpan LubePumpHours { get; set; }
        public TimeSpan AutoNavigationHours { get; set; }
        public double AccHoleLength { get; set; }
        public TimeSpan TotalTramHours { get; set; }
        public TimeSpan AirOnHours { get; set; }
        public double ElectricalPowerConsumption { get; set; }
        public double WaterTankLevel { get; set; }
        public double LubeTankLevel { get; set; }
        public double FuelTankLevel { get; set; }

        /// <summary>
        /// Double dispatch: here this has the static type PitViperStatusLog, so the compiler binds
        /// the PitViper overload and visitors need no casts.
        /// </summary>
        public override T Accept<T>(IIredesStatusLogVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
