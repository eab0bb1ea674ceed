/*
 * Groups lexer tokens into rows of strings, splitting at each row-separator token. It drops
 * trailing rows that hold a single empty value and, unless told otherwise, requires every row to
 * have as many values as the first.
 */
using ValleVex.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Csv
{
    public class CsvParser : ICsvParser
    {
        public IList<IList<string>> Parse(IList<Token> tokens, bool ignoreInconsistentColumnCount = false)
        {
            // The separator is matched by reference, since Token.ObjectSeparator is one shared
            // instance.
            var result = tokens.Split(token => token == Token.ObjectSeparator)
                               .Select(CreateInnerListOfValuesFromValueTokens).ToList();

            RemoveSingleEmptyValuesFromEndOfList(result);

            if (!ignoreInconsistentColumnCount)
            {
                CheckNumberOfValuesInEachRowIsConsistent(result);
            }

            return result;
        }

        private static void RemoveSingleEmptyValuesFromEndOfList(List<IList<string>> rows)
        {
            // Loops so every trailing blank line is removed; a real last row with one empty field
            // is removed too.
            while (EndsWithSingleEmptyValue(rows))
            {
                rows.RemoveAt(rows.Count - 1);
            }
        }

        private static bool EndsWithSingleEmptyValue(List<IList<string>> rows)
        {
            return rows.Count > 0
                   && rows[rows.Count - 1].Count == 1
                   && rows[rows.Count - 1][0] == "";
        }

        private static void CheckNumberOfValuesInEachRowIsConsistent(List<IList<string>> rows)
        {
            for (var i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count != rows[0].Count)
                {
                    // Reports the zero-based index of the first row whose value count differs from
                    // row 0.
                    throw new InvalidCsvRowDefinitionException(i);
                }
            }
        }

        private static IList<string> CreateInnerListOfValuesFromValueTokens(IEnumerable<Token> tokens)
        {
            return tokens.OfType<ValueToken>().Select(token => token.Value).ToList();
        }
    }
}
