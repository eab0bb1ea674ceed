using System.Security.Cryptography;

namespace ValleVex.Utils
{
    /// <summary>
    /// Standard CRC-32 (reflected polynomial 0xEDB88320, start and final XOR 0xFFFFFFFF), as used
    /// by zip and IREDES. After ComputeHash, CrcValue holds the checksum.
    /// </summary>
    public class Crc32 : HashAlgorithm
    {
        private static readonly uint[] _table = CreateTable();
        private uint _crc = uint.MaxValue;

        public Crc32()
        {
            HashSizeValue = 32;
        }

        public uint CrcValue { get; private set; }

        public override void Initialize()
        {
            _crc = uint.MaxValue;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (var i = ibStart; i < ibStart + cbSize; i++)
            {
                _crc = (_crc >> 8) ^ _table[(_crc ^ array[i]) & 0xFF];
            }
        }

        protected override byte[] HashFinal()
        {
            CrcValue = ~_crc;
            _crc = uint.MaxValue;
            return new[] { (byte)(CrcValue >> 24), (byte)(CrcValue >> 16), (byte)(CrcValue >> 8), (byte)CrcValue };
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var entry = i;
                for (var bit = 0; bit < 8; bit++)
                {
                    entry = (entry & 1) != 0 ? (entry >> 1) ^ 0xEDB88320 : entry >> 1;
                }
                table[i] = entry;
            }
            return table;
        }
    }
}
