/*
 * Explorer cell for doubles, shown with a format string and sorted numerically.
 */
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class DoubleExplorerCell : ExplorerCellDefaultComparer<double>
    {
        public DoubleExplorerCell(double value, string format) : base(value, new DoubleExplorerConverter(format))
        {
        }
    }
}
