/*
 * String cell that shows null as an empty string and prefixes an apostrophe for Excel. Null
 * therefore goes out as "'" and "007" as "'007".
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class StringCell : TypedCell<string>
    {
        public StringCell(string value)
            : base(value)
        {
        }

        public override string ToString()
        {
            if (Value == null)
            {
                return string.Empty;
            }

            return Value;
        }

        public override object ToExcelValue()
        {
            return $"'{ToString()}";
        }

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
