/*
 * Declares converting a byte array into a Stream.
 */
using System.IO;

namespace ValleVex.Utils
{
    public interface IByteArrayToStreamConverter
    {
        Stream Convert(byte[] bytes);
    }
}
