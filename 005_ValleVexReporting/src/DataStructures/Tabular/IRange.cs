/*
 * Formatting handle for a block of cells. The alignment and border members are set-only;
 * background colour and merge can also be read.
 */
using System.Drawing;

namespace ValleVex.Reporting.DataStructures.Tabular
{
    public interface IRange
    {
        Color BackgroundColor { get; set; }
        bool Merge { get; set; }
        HorizontalAlignment? HorizontalAlignment { set; }
        VerticalAlignment VerticalAlignment { set; }
        Color BorderColor { set; }
        void AutoSizeColumns();
    }
}
