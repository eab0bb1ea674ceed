/*
 * Extension forms of the parsing helpers; Int parses with the invariant culture through
 * Parser.Int.
 */
using System;

namespace ValleVex.Logic
{
    public static class ParsingExtensions
    {
        public static int Int(this string s) => Parser.Int(s);

        public static double ConvertToRadians(this double degrees) => degrees.ToRadians();
    }
}
