/*
 * DateTime cell whose display text and Excel value are both the ToIso8601DateTime string. Excel
 * therefore receives text, which TableWriter pairs with the "YYYY-MM-DD hh:mm:ss" number format.
 */
using System;
using ValleVex.Extensions;

namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class DateTimeCell : TypedCell<DateTime>
    {
        public DateTimeCell(DateTime value)
            : base(value)
        {
        }

        public override string ToString()
        {
            return Value.ToIso8601DateTime();
        }

        public override string ExcelNumberFormat => "YYYY-MM-DD hh:mm:ss";

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        public override object ToExcelValue()
        {
            return Value.ToIso8601DateTime();
        }
    }
}
