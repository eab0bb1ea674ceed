/*
 * Declares Parse, which turns tokens into rows of string fields and can ignore inconsistent column
 * counts.
 */
using System.Collections.Generic;

namespace ValleVex.Csv
{
    public interface ICsvParser
    {
        IList<IList<string>> Parse(IList<Token> tokens, bool ignoreInconsistentColumnCount = false);
    }
}
