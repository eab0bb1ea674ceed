/*
 * Byte-array helpers. One strips a leading UTF-8 byte order mark by copying the rest into a new
 * array. The other renders the bytes as uppercase hex with no separators, e.g. {0x0A, 0xFF}
 * becomes "0AFF".
 */
using System;

namespace System
{
    public static class ByteArrayExtensions
    {
        private static readonly byte[] Utf8BOM = {0xEF, 0xBB, 0xBF};

        public static byte[] RemoveUtf8BOM(this byte[] array)
        {
            // Only arrays longer than three bytes are checked. Any other array is returned as the
            // same instance.
            if (array.Length > 3 && array[0] == Utf8BOM[0] && array[1] == Utf8BOM[1] && array[2] == Utf8BOM[2])
            {
                var a = new byte[array.Length - 3];
                Array.Copy(array, 3, a, 0, a.Length);
                return a;
            }

            return array;
        }

        public static String ToStringHexadecimal(this byte[] array)
        {
            return BitConverter.ToString(array).Replace("-", "");
        }
    }
}
