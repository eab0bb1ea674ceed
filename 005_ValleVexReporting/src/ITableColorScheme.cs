/*
 * Colours for styling a table: header row background and text, alternating row background, and
 * borders.
 */
using System.Drawing;

namespace ValleVex.Reporting
{
    public interface ITableColorScheme
    {
        Color HeaderRowBackgroundColor { get; }
        Color HeaderRowTextColor { get; }
        Color AlternatingRowBackgroundColor { get; }
        Color BorderColor { get; }
    }
}
