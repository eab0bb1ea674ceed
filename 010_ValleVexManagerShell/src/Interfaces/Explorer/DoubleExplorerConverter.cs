/*
 * Converts doubles to text with the given format string and back, through ValleVex.Logic
 * extensions.
 */
using ValleVex.Logic;

namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    internal class DoubleExplorerConverter : ExplorerStringConverter<double>
    {
        public DoubleExplorerConverter(string format) : base(x => x.ToStringInvariant(format), x => x.ParseInvariantDouble(0))
        {
        }
    }
}
