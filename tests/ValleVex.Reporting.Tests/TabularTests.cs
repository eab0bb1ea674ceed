/*
 * Tables are built from a DataTable, from separated text and from typed cells, then joined and
 * written as tab-separated, comma-separated and Excel output, and each file is read back line by
 * line. Other tests check how cells format themselves, how constraints match cells, how joins
 * handle tables of different sizes, and how range post-processors reach an EPPlus sheet through an
 * adapter. The expected Excel output is plain text: a "== SheetN ==" header per sheet, followed by
 * tab-separated cells.
 */
using System.Data;
using System.Globalization;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using ValleVex.Io;
using ValleVex.Logging;
using ValleVex.Reporting.DataStructures.Tabular;
using ValleVex.Reporting.DataStructures.Tabular.Cells;
using ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints;
using ValleVex.Reporting.OfficeInterop;
using Color = System.Drawing.Color;

namespace ValleVex.Reporting.Tests
{
    public class TabularTests : TempFolderTests
    {
        public TabularTests()
        {
            // The expected strings use a period as the decimal separator, so the culture is pinned
            // here. xUnit creates a new instance for each test, so this runs before every one of
            // them.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static TableWriter CreateTableWriter() =>
            new TableWriter(new FileGateway(new NullLogger()), new ExcelWriter(new NullLogger()));

        [Fact]
        public void BuildsTablesFromDataAndWritesThemAsTsvCsvAndExcel()
        {
            var data = new DataTable();
            data.Columns.Add("Hole", typeof(string));
            data.Columns.Add("Length", typeof(double));
            data.Rows.Add("H1", 12.5);
            data.Rows.Add("H2", DBNull.Value);
            // The ";" separator splits the text into two rows. The trailing separator on "H4;"
            // leaves that row's second cell empty.
            var fromText = new TableReader().ReadSeparatedString("H3;3.5\nH4;", ";");
            var typed = new Table();
            typed.AddRow(new StringCell("0012"), new DoubleCell(1.5), new PercentCell(0.125));
            var joiner = new TableJoiner();
            // The inner join adds one blank row before the text rows, and the outer join appends
            // the typed row directly. That gives six rows: H1, H2, blank, H3, H4, 0012.
            var table = joiner.Join(joiner.Join(new TableReader().ReadDataTable(data), fromText, JoinSeparator.BlankRow), typed, JoinSeparator.None);
            var writer = CreateTableWriter();
            string tsv = TempPath("tsv"), csv = TempPath("csv"), excel = TempPath("xls");

            Assert.True(writer.WriteTabSeparatedFile(tsv, table));
            Assert.True(writer.WriteCommaSeparatedFile(csv, table));
            // In the Excel dump, cells that came from the DataTable get no apostrophe, unlike the
            // cells read from text. H2 also has no trailing tab there, while both text files keep
            // its empty column.
            Assert.True(writer.WriteExcelFile(excel, table));

            // H2's DBNull and H4's empty field both come out as empty text. A DoubleCell prints
            // three decimals, and PercentCell 0.125 prints as "12.5 %".
            Assert.Equal(new[] { "H1\t12.5", "H2\t", "", "H3\t3.5", "H4\t", "0012\t1.500\t12.5 %" }, File.ReadAllLines(tsv));
            Assert.Equal(new[] { "H1,12.5", "H2,", "", "H3,3.5", "H4,", "0012,1.500,12.5 %" }, File.ReadAllLines(csv));
            // Strings are marked as text, numbers written as formulas, with each type's number format.
            Assert.Equal(new[] { "== Sheet1 ==", "H1\t12.5", "H2", "", "'H3\t'3.5", "'H4\t'", "'0012\t=1.500 [0.000]\t=0.125 [0.00%]" },
                File.ReadAllLines(excel));
        }

        [Fact]
        public void StylesExcelRangeThroughAdapter()
        {
            var table = new Table();
            table.AddRow("Hole", "Length");
            table.AddRow("H1", "12.5");
            // The bounds are zero-based start row, start column, end row and end column, so (0, 0,
            // 0, 1) covers both cells of the header row.
            table.AddRangePostProcessor(r => r.Merge = true, 0, 0, 0, 1);
            table.AddRangePostProcessor(r =>
            {
                r.BackgroundColor = Color.Yellow;
                r.BorderColor = Color.Black;
                r.HorizontalAlignment = HorizontalAlignment.Right;
                r.VerticalAlignment = VerticalAlignment.Center;
            }, 1, 0, 1, 1);
            var path = TempPath("xlsx");

            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Report");
                // EPPlus ranges are one-based, so each bound gets +1. The first processor
                // therefore lands on A1:B1 and the second on A2:B2.
                foreach (var processor in table.PostProcessors)
                {
                    processor.Apply(new ExcelXRangeAdapter(sheet.Cells[processor.StartRow + 1, processor.StartColumn + 1, processor.EndRow + 1, processor.EndColumn + 1]));
                }
                package.SaveAs(new FileInfo(path));
            }

            // Reopening the package from disk makes the assertions check what was saved, not the
            // styles still held in memory.
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                var cells = package.Workbook.Worksheets["Report"].Cells;
                Assert.Equal(Color.Yellow.ToArgb(), new ExcelXRangeAdapter(cells["A2:B2"]).BackgroundColor.ToArgb());
                // A border colour is expected to give the range's cells a thin border, checked
                // here on B2's left edge.
                Assert.Equal(ExcelBorderStyle.Thin, cells["B2"].Style.Border.Left.Style);
                Assert.Equal(ExcelHorizontalAlignment.Right, cells["B2"].Style.HorizontalAlignment);
                Assert.Equal(ExcelVerticalAlignment.Center, cells["A2"].Style.VerticalAlignment);
                Assert.True(new ExcelXRangeAdapter(cells["A1:B1"]).Merge);
            }
        }

        /// <summary>
        /// Each row gives a cell, its text, its Excel value and its Excel number format. A percent
        /// shows as text with one decimal but goes to Excel as the fraction rounded to three
        /// decimals: 0.12345 gives "12.3 %" and "=0.123". A TimeSpan shows its day count and two
        /// fractional digits only when they are present.
        /// </summary>
        public static TheoryData<Cell, string, object, string> CellFormats => new TheoryData<Cell, string, object, string>
        {
            { new DoubleCell(1.5), "1.500", "=1.500", "0.000" },
            { new IntCell(42), "42", "=42", null },
            { new PercentCell(0.12345), "12.3 %", "=0.123", "0.00%" },
            { new StringCell("0012"), "0012", "'0012", null },
            { new StringCell(null), "", "'", null },
            { new BoolCell(true), "True", true, null },
            { new DateTimeCell(new DateTime(2020, 1, 2, 3, 4, 5)), "2020-01-02 03:04:05", "2020-01-02 03:04:05", "YYYY-MM-DD hh:mm:ss" },
            { new TimeSpanCell(new TimeSpan(1, 2, 0, 0, 500)), "1.02:00:00.50", "1.02:00:00.50", "hh:mm:ss" },
            { new TimeSpanCell(TimeSpan.FromMinutes(90)), "01:30:00", "01:30:00", "hh:mm:ss" },
            { new Cell(null), null, DBNull.Value, null }
        };

        [Theory]
        [MemberData(nameof(CellFormats))]
        public void CellsFormatTheirValues(Cell cell, string text, object excelValue, string excelNumberFormat)
        {
            Assert.Equal(text, cell.ToString());
            Assert.Equal(excelValue, cell.ToExcelValue());
            Assert.Equal(excelNumberFormat, cell.ExcelNumberFormat);
        }

        /// <summary>
        /// With no mode given, the cell must also be of the matching type, so IntCell(5) matches
        /// but Cell(5) does not. Loose mode parses the cell's text, so it accepts "5" and "1.5000"
        /// but rejects "5.5". The strict double compare has no tolerance, so 1.5000001 fails.
        /// </summary>
        public static TheoryData<ICellConstraint, Cell, bool> Constraints => new TheoryData<ICellConstraint, Cell, bool>
        {
            { new IntCellConstraint(5), new IntCell(5), true },
            { new IntCellConstraint(5), new Cell(5), false },
            { new IntCellConstraint(5, CellComparisonMode.Loose), new Cell("5"), true },
            { new IntCellConstraint(5, CellComparisonMode.Loose), new Cell(5), true },
            { new IntCellConstraint(5, CellComparisonMode.Loose), new Cell("5.5"), false },
            { new DoubleCellConstraint(1.5, CellComparisonMode.Loose), new StringCell("1.5000"), true },
            { new DoubleCellConstraint(1.5), new DoubleCell(1.5000001), false },
            { new DateTimeCellConstraint(new DateTime(2020, 1, 2), CellComparisonMode.Loose), new Cell("2020-01-02"), true },
            { new BoolCellConstraint(true, CellComparisonMode.Loose), new Cell("yes"), false },
            { new StringContainsCellConstraint("ol"), new StringCell("Hole"), true },
            { new StringContainsCellConstraint("ol"), new Cell("Hole"), false }
        };

        [Theory]
        [MemberData(nameof(Constraints))]
        public void ConstraintsMatchCells(ICellConstraint constraint, Cell cell, bool matches)
        {
            Assert.Equal(matches, constraint.Matches(cell));
        }

        /// <summary>
        /// Two three-column rows joined with one single-column row give 2 + 1 blank + 1 = 4 rows
        /// with BlankRow, and 3 with None. An empty first table gets no blank row, so the result is
        /// one row wide and one row long.
        /// </summary>
        [Theory]
        [InlineData(JoinSeparator.BlankRow, 2, 4)]
        [InlineData(JoinSeparator.None, 2, 3)]
        [InlineData(JoinSeparator.BlankRow, 0, 1)]
        public void JoinsTablesOfMismatchedRows(JoinSeparator separator, int firstRowCount, int joinedRowCount)
        {
            var first = new Table();
            for (var i = 0; i < firstRowCount; i++)
            {
                first.AddRow("a", "b", "c");
            }
            var second = new Table();
            second.AddRow("x");

            var joined = new TableJoiner().Join(first, second, separator);

            Assert.Equal(joinedRowCount, joined.Rows.Count);
            Assert.Equal(firstRowCount > 0 ? 3 : 1, joined.ColumnCount);
            Assert.Equal("x", joined[joinedRowCount - 1, 0].ToString());
            // Reading past the end of a short row gives an empty cell.
            Assert.Null(joined[joinedRowCount - 1, 2].ToObject());
        }

        [Fact]
        public void CellTypeSegmentsSplitWhereTheCellTypeChanges()
        {
            var table = new Table();
            table.AddRow(new StringCell("a"));
            table.AddRow(new StringCell("b"));
            table.AddRow(new DoubleCell(1));

            // Rows 0–1 hold StringCells and row 2 holds a DoubleCell, so the column splits where
            // the type changes.
            Assert.Equal(new[] { new CellRange(0, 0, 1, 0), new CellRange(2, 0, 2, 0) }, table.GetCellTypeSegments());
        }

        [Fact]
        public void ExcelSheetIsSplitAfter16383Rows()
        {
            var table = new Table();
            for (var i = 0; i < ExcelWriter.MaxDataRowCountPerWorksheet + 2; i++)
            {
                table.AddRow(new DoubleCell(i));
            }
            var path = TempPath("xls");

            Assert.True(CreateTableWriter().WriteExcelFile(path, table));

            var lines = File.ReadAllLines(path);
            var secondSheet = Array.IndexOf(lines, "== Sheet2 ==");
            // The Sheet2 header follows the Sheet1 header, the data rows and one notice line. The
            // last row on sheet one, index Max − 1, holds 16382, which puts the limit at 16383
            // rows; the values 16383 and 16384 continue on Sheet2.
            Assert.Equal(1 + ExcelWriter.MaxDataRowCountPerWorksheet + 1, secondSheet);
            Assert.Equal("=16382.000 [0.000]", lines[secondSheet - 2]);
            Assert.Equal("Data continues on the next worksheet", lines[secondSheet - 1]);
            Assert.Equal(new[] { "=16383.000 [0.000]", "=16384.000 [0.000]" }, lines.Skip(secondSheet + 1));
        }
    }
}
