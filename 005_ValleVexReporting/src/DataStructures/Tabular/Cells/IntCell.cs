namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    /// <summary>
    /// There is no ExcelNumberFormat or Accept override, so the format is null and visitors get
    /// Visit(Cell).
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
    }
}
