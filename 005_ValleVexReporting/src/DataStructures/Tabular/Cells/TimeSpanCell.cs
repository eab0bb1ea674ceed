/*
 * Duration cell whose text format adapts to the value. The same text is its Excel value, which
 * TableWriter pairs with an "hh:mm:ss" number format.
 */
using System;

namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class TimeSpanCell : TypedCell<TimeSpan>
    {
        public TimeSpanCell(TimeSpan value) : base(value)
        {
        }

        public override string ToString()
        {
            // Days appear only when positive, and hundredths only when the seconds have a
            // fraction. For example, 1 day 2 h 3 min 4.5 s gives "1.02:03:04.50", and 90 s gives
            // "00:01:30".
            var days = Value.Days > 0 ? "d\\." : "";
            var seconds = Value.TotalSeconds - Math.Truncate(Value.TotalSeconds) > 0 ? "hh\\:mm\\:ss\\.ff" : "hh\\:mm\\:ss";
            return Value.ToString(days + seconds);
        }

        public override object ToExcelValue()
        {
            return ToString();
        }

        public override string ExcelNumberFormat => "hh:mm:ss";

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
