using System;
using System.Collections.Generic;
using ValleVex.Logic;

namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    /// <summary>
    /// A typed value and its display text, kept in sync through the converter. Sorting compares
    /// values with cells of the same type, and text with other cells.
    /// </summary>
    public class ExplorerCell<T> : IComparable<T>, IExplorerCell
    {
        private readonly IComparer<T> _comparer;
        private readonly IStringConverter<T> _converter;
        private T _value;
        private string _text;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // Setting Value formats Text, and that setter parses _value back. The stored value
                // is therefore the round-tripped one. For example, a DateTime formatted without
                // milliseconds loses them.
                Text = _converter.ConvertToString(value);
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                _value = _converter.ConvertFromString(value);
            }
        }

        public ExplorerCell(T value, IStringConverter<T> converter, IComparer<T> comparer)
        {
            // The converter must be assigned before Value, because the Value setter uses it.
            _converter = converter;
            _comparer = comparer;
            Value = value;
        }

        public int CompareTo(T other)
        {
            return _comparer.Compare(Value, other);
        }

        public int CompareTo(object obj)
        {
            // A cell of another type is compared by text, as TextExplorerCell compares it back;
            // anything that is not a cell is compared as if it were null.
            var explorerCell = obj as ExplorerCell<T>;
            if (explorerCell == null)
            {
                var otherCell = obj as IExplorerCell;
                return otherCell != null ? new WindowsExplorerStringComparer().Compare(Text, otherCell.Text) : CompareNullHelper.Compare(Value, null);
            }
            return CompareTo(explorerCell.Value);
        }
    }

    public class ExplorerCellDefaultComparer<T> : ExplorerCell<T> where T : IComparable<T>
    {
        /// <summary>
        /// Sorts with DefaultComparer, which means natural string ordering for string cells.
        /// </summary>
        public ExplorerCellDefaultComparer(T value, IStringConverter<T> converter) : base(value, converter, new DefaultComparer<T>())
        {
        }
    }
}
