using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Utils
{
    /// <summary>
    /// Standard CRC-32 as the checksum validators use it: after ComputeHash, CrcValue holds the checksum.
    /// </summary>
    public class Crc32
    {
        public uint CrcValue { get; private set; }

        public void ComputeHash(byte[] bytes)
        {
            CrcValue = new Crc32Algorithm().CreateChecksum(bytes);
        }
    }
}
