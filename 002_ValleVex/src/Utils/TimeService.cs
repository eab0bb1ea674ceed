/*
 * Gives local clock values behind ITimeService. Each property reads DateTime.Now separately.
 */
using System;

namespace ValleVex.Utils
{
	public class TimeService : ITimeService
	{
        public DateTime Date { get { return Now.Date; } }

        public TimeSpan TimeOfDay { get { return Now.TimeOfDay; } }

        public DateTime Now { get { return DateTime.Now; } }
	}
}
