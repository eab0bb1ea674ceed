/*
 * Exposes Date, TimeOfDay and Now as read-only members.
 */
using System;

namespace ValleVex.Utils
{
    public interface ITimeService
    {
        DateTime Date { get; }
        TimeSpan TimeOfDay { get; }
        DateTime Now { get; }
    }
}
