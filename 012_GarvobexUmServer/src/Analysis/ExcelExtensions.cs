/*
 * Plain containers for tabular output: a Sheet has a title and a list of rows, and each Row holds
 * its cell values as objects.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml.Office2013.Excel;

namespace Garvobex.Um.Server.Analysis
{
    public class Row
    {
        public Row(params object[] cells)
        {
            Cells = cells;
        }
        public object[] Cells { get; }
    }

    public class Sheet
    {
        public Sheet(string title, List<Row> rows)
        {
            Title = title;
            Rows = rows;
        }

        public string Title { get; }
        public List<Row> Rows { get; }
    }
}
