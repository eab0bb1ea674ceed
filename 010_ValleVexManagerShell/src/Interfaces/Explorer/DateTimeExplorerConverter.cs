/*
 * Pairs a caller-supplied DateTime formatter with Convert.ToDateTime, which parses using the
 * current culture.
 */
using System;
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class DateTimeExplorerConverter : ExplorerStringConverter<DateTime>
    {
        public DateTimeExplorerConverter(Func<DateTime, string> convertToString) : base(convertToString, x => Convert.ToDateTime(x))
        {
        }
    }
}
