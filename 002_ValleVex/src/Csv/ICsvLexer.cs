/*
 * Declares Parse, which turns an input string into tokens, with an overload that takes a separator
 * character.
 */
using System.Collections.Generic;

namespace ValleVex.Csv
{
    public interface ICsvLexer
    {
        IList<Token> Parse(string input);
        IList<Token> Parse(string input, char separator);
    }
}
