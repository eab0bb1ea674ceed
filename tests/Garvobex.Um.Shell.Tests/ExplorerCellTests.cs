/*
 * Pins down how explorer cells turn values into text and back under a given culture, and how cells
 * and the default comparer order their values.
 */
using System.Globalization;
using ValleVex.ManagerShell.Interfaces.Explorer;

namespace Garvobex.Um.Shell.Tests
{
    public class ExplorerCellTests
    {
        [Fact]
        public void Double_cell_formats_and_parses_invariant_and_keeps_the_round_tripped_value()
        {
            // German uses a decimal comma, so the "1.3" and "2.5" below show that cells format and
            // parse with the invariant culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var cell = new DoubleExplorerCell(1.26, "0.0");

            Assert.Equal("1.3", cell.Text);
            // The value becomes the rounded text read back, 1.26 to 1.3, and not the value passed
            // in.
            Assert.Equal(1.3, cell.Value);

            cell.Text = "2.5";
            Assert.Equal(2.5, cell.Value);
            cell.Text = " ";
            // Blank text reads as 0.
            Assert.Equal(0, cell.Value);
        }

        [Fact]
        public void Date_cell_loses_what_its_format_leaves_out()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var cell = new DateTimeExplorerCell(new DateTime(2020, 1, 2, 3, 4, 5), d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

            Assert.Equal("2020-01-02", cell.Text);
            // The format drops the time, so 03:04:05 is lost and the value is midnight.
            Assert.Equal(new DateTime(2020, 1, 2), cell.Value);
        }

        [Fact]
        public void A_typed_cell_compares_other_cells_by_text_and_anything_else_as_null()
        {
            var cell = new DoubleExplorerCell(-5, "0");

            Assert.Equal(0, cell.CompareTo((object)new TextExplorerCell("-5")));
            // The compare is by text: "-5" sorts before "-6", though -5 is the larger number.
            Assert.True(cell.CompareTo((object)new TextExplorerCell("-6")) < 0 && new TextExplorerCell("-6").CompareTo(cell) > 0);
            // Null sorts before any cell.
            Assert.Equal(1, cell.CompareTo((object)null));
        }

        [Fact]
        public void Text_cell_reads_a_typed_cell_by_its_text_and_anything_else_as_null()
        {
            Assert.True(new TextExplorerCell("10").CompareTo(new DoubleExplorerCell(9, "0")) > 0);
            // A plain string is not a cell, so it counts as null and the text cell sorts after it.
            Assert.Equal(1, new TextExplorerCell("a").CompareTo("a"));
        }

        [Fact]
        public void Default_comparer_orders_strings_naturally_and_other_types_by_CompareTo()
        {
            // A natural order puts "x9" before "x10", where ordinal order would put it after.
            Assert.True(new DefaultComparer<string>().Compare("x9", "x10") < 0);
            Assert.True(new DefaultComparer<string>().Compare(null, "a") < 0);
            Assert.True(new DefaultComparer<int>().Compare(10, 9) > 0);
        }
    }
}
