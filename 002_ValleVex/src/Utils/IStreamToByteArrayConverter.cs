/*
 * Declares two conversions from a Stream to a byte array, Convert and ConvertFromStart.
 */
using System.IO;

namespace ValleVex.Utils
{
    public interface IStreamToByteArrayConverter
    {
        byte[] ConvertFromStart(Stream stream);
        byte[] Convert(Stream stream);
    }
}
