/*
 * Checks the first two bytes of a buffer for a UTF-16 byte order mark: FF FE means little-endian
 * and FE FF means big-endian. Buffers shorter than two bytes never match.
 */
using System.Collections.Generic;

namespace ValleVex.Testing
{
    public class ByteOrderMarkDetector
    {
        public bool HasByteOrderMark(byte[] data)
        {
            // Returns early so that one- or zero-byte arrays never reach the index reads in the
            // endianness checks.
            if (!IsEnoughSizeToContainByteOrderMark(data))
            {
                return false;
            }

            return IsLittleEndian(data) || IsBigEndian(data);
        }

        public bool IsLittleEndian(byte[] data)
        {
            return IsEnoughSizeToContainByteOrderMark(data) && data[0] == 0xff && data[1] == 0xfe;
        }

        public bool IsBigEndian(byte[] data)
        {
            return IsEnoughSizeToContainByteOrderMark(data) && data[0] == 0xfe && data[1] == 0xff;
        }

        /// <summary>
        /// Both endianness checks call this first, so either of them can be used alone on short
        /// arrays.
        /// </summary>
        private static bool IsEnoughSizeToContainByteOrderMark(ICollection<byte> data)
        {
            return data.Count >= 2;
        }
    }
}
