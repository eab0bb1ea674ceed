/*
 * Cell that holds only text and sorts against any other explorer cell by text, using
 * explorer-style string ordering.
 */
using ValleVex.Logic;

namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class TextExplorerCell : IExplorerCell
    {
        private readonly WindowsExplorerStringComparer _comparer = new WindowsExplorerStringComparer();

        /// <summary>
        /// The parameterless constructor leaves Text null until it is set.
        /// </summary>
        public TextExplorerCell()
        {
        }
        public TextExplorerCell(string text)
        {
            Text = text;
        }
        public string Text { get; set; }

        public int CompareTo(object obj)
        {
            var explorerCell = obj as IExplorerCell;
            if (explorerCell == null)
            {
                // Anything that is not an explorer cell, null included, is compared as this cell
                // against null through CompareNullHelper.
                return CompareNullHelper.Compare(this, null);
            }
            return _comparer.Compare(Text, explorerCell.Text);
        }
    }
}
