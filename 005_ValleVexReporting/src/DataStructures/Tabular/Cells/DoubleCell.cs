/*
 * Double cell shown with three decimals. ToString uses the current culture, while the Excel value
 * is a string starting with "=". For example, 3.14159 becomes "3.142" and "=3.142".
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class DoubleCell : TypedCell<double>
    {
        public DoubleCell(double value)
            : base(value)
        {
        }

        public override string ToString()
        {
            return Value.ToString("0.000");
        }

        public override object ToExcelValue()
        {
            return $"={Value.ToStringInvariant("0.000")}";
        }

        public override string ExcelNumberFormat => "0.000";

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
