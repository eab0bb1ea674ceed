using System.Text;

namespace ValleVex.Utils
{
    /// <summary>
    /// A UTF-8 encoding with an empty preamble, so writers using it emit no byte order mark.
    /// </summary>
    public class Utf8EncodingWithoutByteOrderMark : UTF8Encoding
    {
        public override byte[] GetPreamble()
        {
            return new byte[0];
        }

        public override string WebName
        {
            get { return "UTF-8"; }
        }
    }
}
