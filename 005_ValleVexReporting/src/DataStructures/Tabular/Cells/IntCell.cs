namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    /// <summary>
    /// There is no ExcelNumberFormat override, so the format is null.
    /// </summary>
    public class IntCell : TypedCell<int>
    {
        public IntCell(int value)
            : base(value)
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override object ToExcelValue()
        {
            // The formula form, e.g. "=42", makes Excel store a number.
            return $"={Value.ToStringInvariant()}";
        }

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
