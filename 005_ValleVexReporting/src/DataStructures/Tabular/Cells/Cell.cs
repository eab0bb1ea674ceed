/*
 * Untyped table cell that wraps any object with an optional background colour. Subclasses keep a
 * typed copy of the value and change the Excel output by overriding ToExcelValue,
 * ExcelNumberFormat and Accept.
 */
using System;
using System.Drawing;

namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class Cell
    {
        /// <summary>
        /// Holds an empty string rather than null, so its ToString gives "" and not null.
        /// </summary>
        public static Cell Empty = new Cell(string.Empty);
        private readonly object _value;

        public Cell(object value)
        {
            _value = value;
        }

        public Cell(object value, Color? backgroundColor)
            :this(value)
        {
            BackgroundColor = backgroundColor;
        }

        public Color? BackgroundColor { get; set; }

        public override string ToString()
        {
            if (_value == null)
            {
                // A null value gives null text here, whereas StringCell turns null into an empty
                // string.
                return null;
            }

            return _value.ToString();
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0, which agrees with Equals treating two null-valued cells as
            // equal.
            return _value?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Cell;
            if (other == null)
            {
                return false;
            }

            // Only the wrapped values are compared, through object.Equals. BackgroundColor and the
            // subclass are ignored, so new Cell(5) equals new IntCell(5).
            return Equals(_value, other._value);
        }

        public object ToObject()
        {
            return _value;
        }

        public virtual object ToExcelValue()
        {
            // Null becomes DBNull.Value, the marker that DataTable rows use for a missing value.
            return _value ?? DBNull.Value;
        }

        public virtual string ExcelNumberFormat => null;

        public virtual T Accept<T>(ICellVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
