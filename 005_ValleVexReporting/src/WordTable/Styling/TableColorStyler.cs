/*
 * Applies shading colours to Word rows and cells. System.Drawing colours are converted with
 * ColorTranslator.ToOle and cast to WdColor, the form Word's shading properties take. Foreground
 * and background pattern colours are given the same value, so any pattern shows as one solid
 * colour. Alternate rows use a fixed light grey (235, 235, 235).
 */
using System.Drawing;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.Styling
{
    public class TableColorStyler : ITableColorStyler
    {
        private readonly WdColor _alternateBackgroundColor;

        public TableColorStyler()
        {
            Color alternateBackgroundColor = Color.FromArgb(235,235,235);
            _alternateBackgroundColor = (WdColor)ColorTranslator.ToOle(alternateBackgroundColor);
        }
        
        public void SetAlternateRowColor(Row row)
        {
            row.Shading.ForegroundPatternColor = _alternateBackgroundColor;
            row.Shading.BackgroundPatternColor = _alternateBackgroundColor;
        }

        public void SetCellColor(Cell cell, Color cellColor)
        {
            WdColor color = (WdColor)ColorTranslator.ToOle(cellColor);
            cell.Range.Shading.ForegroundPatternColor = color;
            cell.Range.Shading.BackgroundPatternColor = color;
        }
    }
}
