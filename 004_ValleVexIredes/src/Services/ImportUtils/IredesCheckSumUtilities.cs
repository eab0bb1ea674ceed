/*
 * Reads, computes and rewrites the checksum stored between IR:ChkSum tags in IREDES XML text. The
 * checksum is a CRC over the UTF-8 bytes of the document with the tag content replaced by 0. The
 * stored value therefore never feeds into its own calculation, and writing a new value keeps the
 * document verifiable. Every helper works on the first start tag and the first end tag found;
 * missing or reversed tags give an empty read and leave the text unchanged.
 */
using System;
using System.Text;

namespace ValleVex.Iredes.Services.ImportUtils
{
    /// <summary>
    /// https://www.iredes.org/Home/Documents?DirMenuItemId=17&rootFolderId=All
    /// https://www.iredes.org/Home/Documents?DirMenuItemId=17&path=General%20documents%2FDPC%20documents%2FISO%20documents%2FCRC32make.exe
    /// https://www.iredes.org/Home/Documents?DirMenuItemId=17&path=General%20documents%2FDPC%20documents%2FISO%20documents%2FCRC32check.exe
    /// </summary>
    public class IredesCheckSumUtilities
    {
        public const string CheckSumStartTag = "<IR:ChkSum>";
        public const string CheckSumEndTag = "</IR:ChkSum>";
        /// <summary>
        /// This is the form the tag takes while a checksum is computed or replaced.
        /// </summary>
        public const string CheckSumOriginalTags = CheckSumStartTag + "0" + CheckSumEndTag;

        public uint GenerateCheckSumFromXml(string xmlData)
        {
            var crc32 = new Crc32Algorithm();
            // Text without checksum tags is hashed unchanged.
            var sanitizedXmlData = ReplaceCheckSumWithZeroInXml(xmlData);
            var sanitizedXmlBytes = Encoding.UTF8.GetBytes(sanitizedXmlData);

            return crc32.CreateChecksum(sanitizedXmlBytes);
        }

        public string ReadCheckSumFromXml(string xmlData)
        {
            int startIndex = xmlData.IndexOf(CheckSumStartTag);
            int endIndex = xmlData.IndexOf(CheckSumEndTag);
            if (startIndex == -1 || endIndex == -1 || endIndex < startIndex)
            {
                return string.Empty;
            }

            // The start tag is 11 characters long. For text beginning
            // "<IR:ChkSum>1A2B</IR:ChkSum>", the content starts at index 11, the end tag at 15,
            // and 1A2B is returned; adjacent tags give an empty string.
            int checkSumStartIndex = startIndex + CheckSumStartTag.Length;
            int checksumLength = endIndex - checkSumStartIndex;
            return xmlData.Substring(checkSumStartIndex, checksumLength);
        }

        /// <summary>
        /// Replaces the checksum value with a zero in the <IR:ChkSum> tag.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public string ReplaceCheckSumWithZeroInXml(string xmlData)
        {
            int startIndex = xmlData.IndexOf(CheckSumStartTag);
            int endIndex = xmlData.IndexOf(CheckSumEndTag);
            if (startIndex == -1 || endIndex == -1 || endIndex < startIndex)
            {
                return xmlData;
            }

            int checkSumStartIndex = startIndex + CheckSumStartTag.Length;
            int checksumLength = endIndex - checkSumStartIndex;
            // For example, content 1A2B is removed and 0 is inserted at the same index, giving
            // <IR:ChkSum>0</IR:ChkSum>.
            return xmlData.Remove(checkSumStartIndex, checksumLength).Insert(checkSumStartIndex, "0");
        }

        /// <summary>
        /// Replaces the <IR:ChkSum>0</IR:ChkSum> tag with the newly generated check sum.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="checkSum"></param>
        /// <returns></returns>
        private string ReplaceZeroCheckSumWithNewCheckSum(string xmlData, string checkSum)
        {
            string check = CreateCheckSumTag(checkSum);

            // string.Replace swaps every occurrence of the zero tag, not just the first. If the
            // text has no checksum tag, nothing changes.
            return xmlData.Replace(CheckSumOriginalTags, check);
        }

        /// <summary>
        /// Removes the current checksum value, and replaces <IR:ChkSum>0</IR:ChkSum>
        /// with the new checksum generated from the data.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="checkSum"></param>
        /// <returns></returns>
        public string ReplaceOldCheckSumWithNewCheckSum(string xmlData, string checkSum)
        {
            // Zeroing first turns whatever value was present into the exact zero tag that the
            // replacement step looks for.
            string reset = ReplaceCheckSumWithZeroInXml(xmlData);

            return ReplaceZeroCheckSumWithNewCheckSum(reset, checkSum);
        }

        private string CreateCheckSumTag(string checkSum)
        {
            // The value is inserted as given. The caller chooses its hex or decimal form, which
            // IredesChecksumValidator reads back according to the IREDES version.
            return CheckSumStartTag + checkSum + CheckSumEndTag;
        }
    }
}
