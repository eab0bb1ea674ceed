using System;
using System.Collections.Generic;

namespace ValleVex.Logic
{
    /// <summary>
    /// Orders strings the way Windows Explorer orders file names: case-insensitive, with runs of
    /// digits compared by their numeric value ("file2" before "file10"). Null sorts first.
    /// </summary>
    public class WindowsExplorerStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                return CompareNullHelper.Compare(x, y);
            }

            int ix = 0, iy = 0;
            while (ix < x.Length && iy < y.Length)
            {
                var chunkX = ReadChunk(x, ref ix);
                var chunkY = ReadChunk(y, ref iy);

                var result = char.IsDigit(chunkX[0]) && char.IsDigit(chunkY[0])
                    ? CompareNumbers(chunkX, chunkY)
                    : string.Compare(chunkX, chunkY, StringComparison.CurrentCultureIgnoreCase);
                if (result != 0)
                {
                    return result;
                }
            }

            return (x.Length - ix).CompareTo(y.Length - iy);
        }

        /// <summary>
        /// A run of digits or a run of other characters.
        /// </summary>
        private static string ReadChunk(string s, ref int index)
        {
            var start = index;
            var isDigit = char.IsDigit(s[index]);
            while (index < s.Length && char.IsDigit(s[index]) == isDigit)
            {
                index++;
            }

            return s.Substring(start, index - start);
        }

        /// <summary>
        /// Compares digit runs of any length without overflow.
        /// </summary>
        private static int CompareNumbers(string x, string y)
        {
            x = x.TrimStart('0');
            y = y.TrimStart('0');
            return x.Length != y.Length
                ? x.Length.CompareTo(y.Length)
                : string.CompareOrdinal(x, y);
        }
    }
}
