/*
 * Turns a string into a StreamReader over UTF-16 bytes held in memory.
 */
using System.IO;
using System.Text;

namespace ValleVex.Testing
{
    public class StreamUtil
    {
        public static StreamReader CreateStreamReaderFromString(string s)
        {
            var memoryStream = new MemoryStream();
            var b = Encoding.Unicode.GetBytes(s);
            memoryStream.Write(b, 0, b.Length);
            // Rewinding is needed because Write leaves the position at the end, and the reader
            // would otherwise see no text.
            memoryStream.Position = 0;
            return new StreamReader(memoryStream, Encoding.Unicode);
        }
    }
}
