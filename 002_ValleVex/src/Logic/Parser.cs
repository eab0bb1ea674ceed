using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ValleVex.Logic
{
    /// <summary>
    /// Invariant-culture parsing, either of single strings (static) or of a token list read in
    /// order (instance).
    /// </summary>
    public class Parser
    {
        private readonly string[] _tokens;
        private int _index;

        public Parser(IEnumerable<string> tokens)
        {
            _tokens = tokens.ToArray();
        }

        public bool IsEof => _index >= _tokens.Length;

        public int ReadInt() => Int(ReadToken());

        public uint ReadUint() => uint.Parse(ReadToken(), CultureInfo.InvariantCulture);

        public double ReadDouble() => Double(ReadToken());

        /// <summary>
        /// Reads nrOfTokens tokens (e.g. a date and a time) and parses them joined by a space.
        /// </summary>
        public DateTime ReadDateTime(int nrOfTokens)
        {
            var tokens = Enumerable.Range(0, nrOfTokens).Select(_ => ReadToken());
            return DateTime(string.Join(" ", tokens));
        }

        private string ReadToken()
        {
            return _tokens[_index++];
        }

        public static double Double(string s) => s.ParseDoubleInvariant();

        public static int Int(string s) => s.ParseIntInvariant();

        /// <summary>
        /// Keeps the clock time as written; a time zone marker only sets the Kind.
        /// </summary>
        public static DateTime DateTime(string s) =>
            System.DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }
}
