/*
 * Sums the lengths of lines, arcs measured along the arc; empty gives 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.AcMath
{
    public static class AcLineExtensions
    {
        public static double SumOfSegmentsLengths(this IEnumerable<AcLine> lines)
        {
            return lines.Sum(line => line.Length);
        }
    }
}
