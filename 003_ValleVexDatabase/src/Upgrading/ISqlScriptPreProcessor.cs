/*
 * Declares splitting raw script text into separate SQL statements.
 */
using System.Collections.Generic;

namespace ValleVex.Database.Upgrading
{
    public interface ISqlScriptPreProcessor
    {
        IEnumerable<string> Process(string script);
    }
}
