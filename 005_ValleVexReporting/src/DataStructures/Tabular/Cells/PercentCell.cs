/*
 * Fraction shown as a percentage. For 0.1234, P1 gives about "12.3 %" depending on culture. Excel
 * gets "=0.123", which the "0.00%" format displays as 12.30%.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class PercentCell : TypedCell<double>
    {
        public PercentCell(double value)
            : base(value)
        {
        }

        public override object ToExcelValue()
        {
            return $"={Value.ToStringInvariant("0.000")}";
        }

        public override string ExcelNumberFormat => "0.00%";

        public override string ToString()
        {
            return Value.ToString("P1");
        }

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
