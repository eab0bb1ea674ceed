/*
 * Holds one drilling sample: an integer hole depth in millimetres, a timestamp and eight double
 * readings. These fields and their types define the 76-byte row that
 * BoomerMwdDataSamplesSerializer writes and reads.
 */
using System;

namespace Garvobex.Um.Core.Mwd
{
    public class BoomerMwdSample
    {
        public int HoleDepthInMillimeter { get; set; }
        public DateTime SampleDate { get; set; }
        public double PenetrationRate { get; set; }
        public double PercussivePressure { get; set; }
        public double FeedPressure { get; set; }
        public double DampingPressure { get; set; }
        public double RotationSpeed { get; set; }
        public double RotationPressure { get; set; }
        public double WaterFlow { get; set; }
        public double WaterPressure { get; set; }
    }
}
