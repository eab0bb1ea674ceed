/*
 * Holds one status snapshot of a D65 machine: time spent per activity as TimeSpans, machine hours
 * as nullable seconds, fuel level, several temperatures, two tank-level flags and the machine
 * state. Accept passes the object to a status-log visitor, and the Visit overload for D65StatusLog
 * is chosen at compile time from the type of this.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class D65StatusLog : IredesStatusLog
    {
        public TimeSpan RodHandlingHours { get; set; }

        public TimeSpan PositioningHours { get; set; }

        public TimeSpan TramHours { get; set; }

        public TimeSpan PercussionHours { get; set; }

        public virtual double? MachineHoursInSeconds { get; set; }

        public double FuelLevel { get; set; }

        public double CompressorTempHighStage { get; set; }

        public double CompressorTempLowStage { get; set; }

        public double EngineTemp { get; set; }

        public double AmbientTemp { get; set; }

        public double HydraulicOilTemp { get; set; }

        public bool? WaterMistTankLevelLow { get; set; }

        public bool HECLOilTankLevelLow { get; set; }

        public IredesD65MachineState MachineState { get; set; }

        public override T Accept<T>(IIredesStatusLogVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
