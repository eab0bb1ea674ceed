/*
 * Tests the two-stage CSV reading: CsvLexer turns text into tokens and CsvParser groups them into
 * rows of strings. The tests cover quoting, row-count rules, separators, the value-count check and
 * the row and column carried by lexer errors.
 */
using ValleVex.Csv;

namespace ValleVex.Tests.Csv
{
    public class CsvTests
    {
        /// <summary>
        /// Runs the text through the lexer and then hands the tokens to a new parser, as every
        /// reading test here needs.
        /// </summary>
        private static IList<IList<string>> Read(string text, char separator = ',') =>
            new CsvParser().Parse(new CsvLexer().Parse(text, separator));

        [Fact]
        public void Lexes_and_parses_rows_with_quoted_values()
        {
            // Doubled quotes inside a quoted value give one quote, and a quoted comma stays in the
            // value. CRLF and LF both end a row, and a trailing separator gives an empty last
            // value.
            var rows = Read("a,\"x,\"\"y\"\"\"\r\nb,\n");

            Assert.Equal(new[] { new[] { "a", "x,\"y\"" }, new[] { "b", "" } }, rows);
        }

        [Theory]
        [InlineData("", 0)]
        [InlineData("a\n\n", 1)]
        [InlineData("a\n\nb", 3)]
        public void Drops_only_trailing_empty_rows(string text, int rowCount)
        {
            Assert.Equal(rowCount, Read(text).Count);
        }

        [Fact]
        public void Uses_the_given_separator()
        {
            Assert.Equal(new[] { new[] { "a,b", "c" } }, Read("a,b;c", ';'));
        }

        [Fact]
        public void Rejects_rows_with_another_value_count_unless_told_to_ignore_it()
        {
            var tokens = new CsvLexer().Parse("a,b\nc,d\ne");

            // The third row "e" has one value where the others have two, and Row reports it as 2,
            // a zero-based index. Passing true skips the check.
            Assert.Equal(2, Assert.Throws<InvalidCsvRowDefinitionException>(() => new CsvParser().Parse(tokens)).Row);
            Assert.Equal(3, new CsvParser().Parse(tokens, true).Count);
        }

        [Theory]
        [InlineData("a\"b", typeof(InvalidCharacterException), 0, 1)]
        [InlineData("x\n\"ab\"c", typeof(InvalidCharacterException), 1, 4)]
        [InlineData("\"ab", typeof(MissingEndQuoteException), 0, 3)]
        [InlineData("\"a\nb\"", typeof(MissingEndQuoteException), 0, 2)]
        [InlineData("a\rb", typeof(InvalidLineEndingException), 0, 2)]
        [InlineData("a\r", typeof(InvalidLineEndingException), 0, 2)]
        public void Reports_lexer_errors_with_row_and_column(string text, Type exceptionType, int row, int column)
        {
            var exception = (CsvLexerExceptionBase)Assert.Throws(exceptionType, () => new CsvLexer().Parse(text));

            Assert.Equal((row, column), (exception.Row, exception.Column));
        }
    }
}
