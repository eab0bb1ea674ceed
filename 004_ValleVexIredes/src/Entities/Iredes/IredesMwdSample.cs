/*
 * Holds one timestamped drilling reading: depth, penetration rate, several pressures, flush flow,
 * feed force, rotation speed and torque, all as doubles. Every property is virtual, so a subclass
 * or proxy can override any of them.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesMwdSample
    {
        public virtual DateTime Time { get; set; }
        public virtual double Depth { get; set; }
        public virtual double PenetrationRate { get; set; }
        public virtual double PercussionPressure { get; set; }
        public virtual double FeedPressure { get; set; }
        public virtual double DampeningPressure { get; set; }
        public virtual double RotationPressure { get; set; }
        public virtual double FlushPressure { get; set; }
        public virtual double FlushFlow { get; set; }
        public virtual double FeedForce { get; set; }
        public virtual double RotationSpeed { get; set; }
        public virtual double RotationTorque { get; set; }
    }
}
