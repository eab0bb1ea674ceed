/*
 * Classifies a log file by its extension and, for XML files, by the name of the first element.
 * Byte content is wrapped in a memory stream for the stream overload. Only the XML branch reads
 * the stream, and it rewinds the stream after a successful read.
 */
using System.IO;
using System.Linq;
using System.Xml;
using ValleVex;

namespace Garvobex.Um.Core
{
    public class FileTypeEstablisher : IFileTypeEstablisher
    {
        /// <summary>
        /// The memory stream is disposed once classification returns.
        /// </summary>
        public LogFileType GetFileType(string fileName, byte[] fileContent)
        {
            using (var stream = new MemoryStream(fileContent))
            {
                return GetFileType(fileName, stream);
            }
        }

        public LogFileType GetFileType(string fileName, Stream fileContent)
        {
            // GetExtension keeps the leading dot, so "Run.MWD" gives ".MWD", which becomes "mwd";
            // a name with no extension gives an empty string and therefore Unrecognized.
            var fileExtension = Path.GetExtension(fileName).ToLower().Split('.').Last();

            switch (fileExtension)
            {
                case "log":
                    return LogFileType.BoomerQualityLog;
                case "mwd":
                    return LogFileType.BoomerMwdLog;
                case "xml":
                    return GetIredesFileType(fileContent);
                case "lg5":
                    return LogFileType.WelnenoProfileLog;
                default:
                    return LogFileType.Unrecognized;
            }
        }

        private static LogFileType GetIredesFileType(Stream fileContent)
        {
            return GetStartElement(fileContent).Fold(
                startElement =>
                {
                    // The element name arrives lower-cased, so the root element's case does not
                    // matter.
                    switch (startElement)
                    {
                        case "drmwd":
                            return LogFileType.IredesMwdLog;
                        case "drpqual":
                            return LogFileType.IredesQualityLog;
                        case "drpplan":
                            return LogFileType.IredesDrillPlan;
                        default:
                            return LogFileType.Unrecognized;
                    }
                },
                () => LogFileType.Unrecognized);
        }

        private static Maybe<string> GetStartElement(Stream fileContent)
        {
            using (var reader = XmlReader.Create(fileContent))
            {
                try
                {
                    // IsStartElement skips declarations, comments and whitespace to reach the
                    // first content node; malformed XML or a read error gives Nothing, so the file
                    // is Unrecognized.
                    while (!reader.IsStartElement())
                        reader.Read();
                }
                catch (System.Exception)
                {
                    return Maybe<string>.Nothing;
                }

                // Rewinding lets the caller read the file from the start again; an XmlReader
                // created with default settings does not close the underlying stream when
                // disposed.
                fileContent.Seek(0, SeekOrigin.Begin);

                return reader.Name.ToLower().ToJust();
            }
        }
    }
}
