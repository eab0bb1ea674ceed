/*
 * Turns script text into statements in four steps. It trims each line, groups lines at lines
 * starting with GO, drops blank lines and lines starting with -- inside each group, and joins what
 * remains with newlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Extensions;

namespace ValleVex.Database.Upgrading
{
    public class SqlScriptPreProcessor : ISqlScriptPreProcessor
    {
        public IEnumerable<string> Process(string script)
        {
            // For example, CREATE TABLE A (x INT), GO, -- note, INSERT INTO A VALUES(1) gives two
            // statements. ToList runs the parsing once, when Process is called.
            return script.SplitIntoSingleLines()
                         .Select(x => x.Trim())
                         .Split(x => x.StartsWith("GO"))
                         .Select(ProcessIntoStatement)
                         .Where(x => !x.IsNullOrWhiteSpace())
                         .ToList();
        }

        private static string ProcessIntoStatement(IEnumerable<string> lines)
        {
            // Only whole lines starting with -- are dropped. A group with no lines left produces
            // an empty result, which Process filters out.
            return lines.Where(x => !x.IsNullOrWhiteSpace() && !x.StartsWith("--"))
                        .AggregateOrDefault((x, y) => x + Environment.NewLine + y);
        }
    }
}
