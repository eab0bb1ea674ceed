/*
 * Covers assorted helpers: a token parser, a natural-order string comparer, null-first comparison,
 * property lookup from lambdas, wrappers that turn exceptions into results, and sequence
 * extensions.
 */
using System.Linq.Expressions;
using ValleVex.ErrorHandling;
using ValleVex.Extensions;
using ValleVex.Logic;
using ValleVex.Utils;

namespace ValleVex.Tests.Utils
{
    public class UtilityTests
    {
        private class Item
        {
            public int Count { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void Parser_reads_tokens_in_order_until_the_end()
        {
            // Tokens are split on spaces, so the date and the time are separate tokens.
            var parser = new Parser("7 4294967295 2,5 2021-03-04 05:06:07".Split(' '));

            // "2,5" reading as 2.5 means a comma is taken as the decimal separator, and 4294967295
            // is uint.MaxValue.
            Assert.Equal((7, 4294967295u, 2.5), (parser.ReadInt(), parser.ReadUint(), parser.ReadDouble()));
            // The count 2 makes ReadDateTime consume the date and time tokens together, after
            // which no tokens remain.
            Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), parser.ReadDateTime(2));
            Assert.True(parser.IsEof);
        }

        [Fact]
        public void Parser_reads_an_xml_date_with_its_written_clock_time()
        {
            // Despite the Z suffix the time of day stays 01:02:03, so no conversion to local time
            // is expected.
            Assert.Equal(new TimeSpan(1, 2, 3), Parser.DateTime("2020-01-01T01:02:03Z").TimeOfDay);
            Assert.Equal(3, "03".Int());
        }

        [Fact]
        public void Explorer_comparer_sorts_numbers_by_value_and_ignores_case()
        {
            var names = new[] { "file10", null, "File2", "file1b", "a", "file01a" };

            var sorted = names.OrderBy(x => x, new WindowsExplorerStringComparer());

            // Null comes first and case is ignored. Digit runs compare by value, so file01a and
            // file1b tie on 1 and are ordered by the following letter, and 2 comes before 10.
            Assert.Equal(new[] { null, "a", "file01a", "file1b", "File2", "file10" }, sorted);
        }

        [Theory]
        [InlineData(null, null, 0)]
        [InlineData(null, 1, -1)]
        [InlineData(1, null, 1)]
        [InlineData(2, 1, 1)]
        public void Null_sorts_first(object x, object y, int expected)
        {
            // Only the sign is compared, so any magnitude the helper returns passes.
            Assert.Equal(expected, Math.Sign(CompareNullHelper.Compare(x, y)));
        }

        [Fact]
        public void Property_helper_reads_the_selected_property_through_conversions()
        {
            // Boxing the int wraps the member access in a conversion, which the helper has to look
            // through.
            Expression<Func<Item, object>> boxed = x => x.Count;
            Expression<Func<string>> closure = () => new Item().Name;

            Assert.Equal("Count", PropertyHelper<Item>.GetProperty(boxed).Name);
            Assert.Equal("Name", PropertyHelper<Item>.GetPropertyName(x => x.Name));
            // The type argument need not match the member's declaring type; the name comes from
            // the member access inside the closure.
            Assert.Equal("Name", PropertyHelper<string>.GetPropertyName(closure));
        }

        [Fact]
        public void Try_reports_an_exception_as_false_or_Nothing()
        {
            Assert.False(Try.Run(() => throw new InvalidOperationException()));
            Assert.True(Try.Run(() => { }));
            Assert.False(Try.Run<string>(() => throw new InvalidOperationException()).HasValue());
            // A null result counts as Nothing, just like an exception.
            Assert.False(Try.Run<string>(() => null).HasValue());
        }

        [Theory]
        [InlineData("", "[]")]
        [InlineData("a-b--", "[a][b][][]")]
        public void Split_drops_separators_and_keeps_empty_groups(string text, string groups)
        {
            // An empty string yields one empty group. Each separator closes a group, so trailing
            // separators give empty groups.
            var split = text.Split(c => c == '-').Select(g => "[" + string.Concat(g) + "]");

            Assert.Equal(groups, string.Concat(split));
        }

        [Fact]
        public void Windowed_Partition_and_AggregateOrDefault()
        {
            Assert.Equal(new[] { "12", "23" }, new[] { 1, 2, 3 }.Windowed(2).Select(w => $"{w[0]}{w[1]}"));
            Assert.Empty(new[] { 1 }.Windowed(2));
            // Seven items in chunks of three give sizes 3, 3 and 1.
            Assert.Equal(new[] { 3, 3, 1 }, Enumerable.Range(0, 7).Partition(3).Select(p => p.Count()));
            // An empty sequence gives the default, which is null for strings, instead of throwing.
            Assert.Null(new string[0].AggregateOrDefault((a, b) => a + b));
            // Except removes the items that match the predicate, leaving 1 and 3.
            Assert.Equal(new[] { 1, 3 }, new[] { 1, 2, 3, 4 }.Except(x => x % 2 == 0).Distinct(x => x));
        }
    }
}
