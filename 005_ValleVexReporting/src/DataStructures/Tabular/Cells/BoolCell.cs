/*
 * Boolean cell whose text uses the invariant culture, so it is always "True" or "False", and whose
 * Accept routes visitors to the BoolCell overload.
 */
using System.Globalization;

namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class BoolCell : TypedCell<bool>
    {
        public BoolCell(bool value)
            : base(value)
        {
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
