/*
 * Runs two small ValleVex demos. The first intersects the two diagonals of a 4 by 4 square and
 * prints each point found. The second splits one CSV line into fields with the lexer and parser;
 * the line is the first argument, or else a sample with a quoted comma.
 */
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;
using ValleVex.Csv;

namespace Examples
{
    public static class ValleVexExample
    {
        public static void Run(string[] args)
        {
            var first = new AcLine(new AcPoint(0, 0), new AcPoint(4, 4));
            var second = new AcLine(new AcPoint(0, 4), new AcPoint(4, 0));
            var intersection = new SegmentIntersectionCalculator().CalculateIntersection(first, second);
            foreach (var point in intersection.IntersectionPoints)
            {
                Console.WriteLine($"segments (0,0)-(4,4) and (0,4)-(4,0) meet at ({point.X}, {point.Y})");
            }

            var line = args.Length > 0 ? args[0] : "1.5,\"Tunnel A, north\",42";
            var rows = new CsvParser().Parse(new CsvLexer().Parse(line));
            Console.WriteLine($"CSV line {line} has fields: " + string.Join(" | ", rows[0]));
        }
    }
}
