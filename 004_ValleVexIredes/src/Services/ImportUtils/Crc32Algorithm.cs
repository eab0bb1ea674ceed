/*
 * Computes a table-driven 32-bit CRC over a byte array, processing bits least-significant first.
 * The constructor fixes the polynomial in its normal, most-significant-first form; CreateChecksum
 * builds a 256-entry lookup table from it on every call, then folds each byte through that table.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    public class Crc32Algorithm
    {
        #region Fields

        readonly uint m_polynomial;

        #endregion


        #region Constructors

        public Crc32Algorithm()
        {
            m_polynomial = 0x04C11DB7;
        }

        public Crc32Algorithm(uint custPolynomial)
        {
            m_polynomial = custPolynomial;
        }

        #endregion



        #region Methods

        public uint CreateChecksum(byte[] text)
        {
            var crc = uint.MaxValue;
            var table = CreateCrc32Table();
            foreach (var t in text)
            {
                // The low byte of the running value XORed with the input byte picks the table
                // entry, and the value shifts right by one byte.
                crc = (crc >> 8) ^ table[(int)(crc & 0xFF) ^ t];
            }
            // The final complement makes an empty array yield 0, because ~0xFFFFFFFF is 0.
            return ~crc;
        }

        uint[] CreateCrc32Table()
        {
            var table = new uint[0x100];

            for (uint i = 0x0; i <= 0xff; i++)
            {
                // Each entry is built most-significant-first from the bit-reversed index and
                // reversed back at the end, giving the table that the right-shifting update needs;
                // entry 0 stays 0.
                table[i] = Reflect(i, 8) << 24;

                for (var j = 0; j < 8; j++)
                {
                    table[i] = (table[i] << 1) ^ ((table[i] & (1u << 31)) != 0 ? m_polynomial : 0);
                }
                table[i] = Reflect(table[i], 32);
            }



            return table;
        }

        /// <summary>
        /// Returns the lowest o bits of ch in reverse order and drops higher bits; for example,
        /// Reflect(6, 8) gives 0x60.
        /// </summary>
        uint Reflect(uint ch, int o)
        {
            uint value = 0;
            for (var i = 1; i < o + 1; i++)
            {
                if ((ch & 1) != 0)
                {
                    value |= 1u << (o - i);
                }
                ch >>= 1;
            }
            return value;
        }

        #endregion
    }
}
