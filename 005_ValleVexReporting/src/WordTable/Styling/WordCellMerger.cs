/*
 * Merges two Word cells into one through Word's Cell.Merge, throwing ArgumentNullException for a
 * null cell before Word is called.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.Styling
{
    public class WordCellMerger : IWordCellMerger
    {
        public void Merge(Cell cell1, Cell cell2)
        {
            if(cell1 == null)
                throw new ArgumentNullException(nameof(cell1));
            if(cell2 == null)
                throw new ArgumentNullException(nameof(cell2));
            
            cell1.Merge(cell2);
        }
    }
}
