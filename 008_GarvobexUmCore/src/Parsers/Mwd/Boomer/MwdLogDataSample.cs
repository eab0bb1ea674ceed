/*
 * One MWD reading row: depth in millimetres, eight pressure, speed and flow readings, and a
 * timestamp built from the rock contact day plus the row's own time.
 */
using System;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class MwdLogDataSample
    {
        private readonly DateTime _rockContactTime;
        
        public MwdLogDataSample(DateTime rockContactTime)
        {
            _rockContactTime = rockContactTime;
        }
        
        public int HoleDepthInMillimeter { get; set; }
        public double PenetrationRateInDecimeterPerMinute { get; set; }
        public double PercussivePressureInBar { get; set; }
        public double RotationPressureInBar { get; set; }
        public double FeedPressureInBar { get; set; }
        public double DampingPressureInBar { get; set; }
        public double RotationSpeedInRoundsPerMinute { get; set; }
        public double WaterFlowInLitresPerMinute { get; set; }
        public double WaterPressureInBar { get; set; }
        
        /// <summary>
        /// Keeps the default DateTime until SetSampleDate runs.
        /// </summary>
        public DateTime SampleDate { get; private set; }

        public void SetSampleDate(int hour, int minute, int second)
        {
            // Year, month and day come from the contact time, so 02:05:09 stamps that day at
            // 02:05:09. Out-of-range parts make the DateTime constructor throw.
            SampleDate = new DateTime(_rockContactTime.Year, _rockContactTime.Month, _rockContactTime.Day, hour, minute, second);
        }
    }
}
