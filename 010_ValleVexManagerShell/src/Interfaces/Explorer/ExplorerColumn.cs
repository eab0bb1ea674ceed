/*
 * Describes one explorer column: fixed header text plus a width and alignment that stay settable
 * after construction.
 */
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class ExplorerColumn
    {
        public string Text { get; }
        public int Width { get; set; }
        public ColumnAlignment TextAlignment { get; set; }

        public ExplorerColumn(string text)
        {
            Text = text;
            // Without a width, a column is 300 wide; without an alignment, it is left-aligned.
            Width = 300;
            TextAlignment = ColumnAlignment.Left;
        }

        public ExplorerColumn(string text, int width)
        {
            Width = width;
            Text = text;
            TextAlignment = ColumnAlignment.Left;
        }

        public ExplorerColumn(string text, int width, ColumnAlignment textAlignment)
        {
            Width = width;
            Text = text;
            TextAlignment = textAlignment;
        }
    }
}
