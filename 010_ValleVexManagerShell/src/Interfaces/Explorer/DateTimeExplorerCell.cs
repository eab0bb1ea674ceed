/*
 * Explorer cell holding a DateTime, sorted by DefaultComparer and shown as text from a
 * caller-supplied formatter or from the current culture.
 */
using System;
using System.Globalization;
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class DateTimeExplorerCell : ExplorerCellDefaultComparer<DateTime>
    {
        /// <summary>
        /// The private constructor keeps converter choice internal, so public callers always get a
        /// DateTimeExplorerConverter built around their formatter.
        /// </summary>
        private DateTimeExplorerCell(DateTime value, IStringConverter<DateTime> converter) : base(value, converter) { }

        public DateTimeExplorerCell(DateTime value, Func<DateTime, string> convertToString) :
            this(value, new DateTimeExplorerConverter(convertToString))
        {
        }

        /// <summary>
        /// The default text uses the current culture's date and time format.
        /// </summary>
        public DateTimeExplorerCell(DateTime value) :
            this(value, x => x.ToString(CultureInfo.CurrentCulture))
        {
        }
    }
}
