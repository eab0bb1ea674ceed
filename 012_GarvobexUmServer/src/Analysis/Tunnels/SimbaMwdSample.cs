/*
 * Holds one Simba measure-while-drilling reading: a timestamp, depth in meters, penetration rate,
 * and percussion, feed, rotation, flush and damping pressures, plus an integer log point. The
 * constructor sets every value with no validation, and all setters are private, so code outside
 * the class can only read them. SimbaMwdParameter's selector takes a sample like this and returns
 * one of these numbers as a double.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    using System;

    public class SimbaMwdSample : Entity
    {
        public SimbaMwdSample(
            DateTime time,
            double depthInMeter,
            double penetrationRate,
            double percussionPressure,
            double feedPressure,
            double rotationPressure,
            double flushPressure,
            double dampingPressure,
            int logPoint
        )
        {
            Time=time;
            DepthInMeter = depthInMeter;
            PenetrationRate = penetrationRate;
            PercussionPressure = percussionPressure;
            FeedPressure = feedPressure;
            RotationPressure = rotationPressure;
            FlushPressure = flushPressure;
            DampingPressure = dampingPressure;
            LogPoint = logPoint;
        }

        public DateTime Time { get; private set; }
        public double DepthInMeter { get; private set; }
        public double PenetrationRate { get; private set; }
        public double PercussionPressure { get; private set; }
        public double FeedPressure { get; private set; }
        public double RotationPressure { get; private set; }
        public double FlushPressure { get; private set; }
        public double DampingPressure { get; private set; }
        public int LogPoint { get; private set; }
    }
}
