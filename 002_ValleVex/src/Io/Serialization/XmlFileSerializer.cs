/*
 * Stores one object of type T as an indented UTF-8 XML file without byte order mark, using
 * XmlSerializer and the file gateway. Reading a missing file first writes the supplied default. A
 * file that fails to deserialize is logged and answered with the default, but I/O errors from the
 * gateway are not caught.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ValleVex.Logging;
using ValleVex.Utils;

namespace ValleVex.Io.Serialization
{
    public class XmlFileSerializer<T> : IXmlFileSerializer<T>
    {
        private readonly IFileGateway _fileGateway;
        private readonly ILogger _logger;

        public XmlFileSerializer(IFileGateway fileGateway, ILogger logger)
        {
            _fileGateway = fileGateway;
            _logger = logger;
        }

        /// <summary>
        /// The default is written on the first read so the file exists afterwards; a failing write
        /// throws here.
        /// </summary>
        public T Read(string filePath, T defaultValue)
        {
            if (!_fileGateway.ExistsFile(filePath))
            {
                Write(filePath, defaultValue);
                return defaultValue;
            }

            var content = _fileGateway.ReadAllText(filePath);
            var encoding = new Utf8EncodingWithoutByteOrderMark();

            // The text is re-encoded as UTF-8 bytes for the reader, and a null XmlResolver stops
            // external DTDs and entities from being fetched.
            using (var stream = new MemoryStream(encoding.GetBytes(content)))
            using (var reader = new XmlTextReader(stream) { XmlResolver = null })
            {
                return DeserializeOrDefault(defaultValue, reader);
            }
        }

        /// <summary>
        /// The unreadable file is left as it is; the default is returned but not written back.
        /// </summary>
        private T DeserializeOrDefault(T defaultValue, XmlReader reader)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                var result = (T) serializer.Deserialize(reader);
                reader.Close();

                return result;
            }
            catch(Exception e)
            {
                _logger.Error(e.Message, e);
                return defaultValue;
            }
        }

        public void Write(string filePath, T setting)
        {
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = new Utf8EncodingWithoutByteOrderMark()
            };

            using (var tempfile = new MemoryStream())
            {
                using (var xmlWriter = XmlWriter.Create(tempfile, settings))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(xmlWriter, setting);

                    // Trimming Capacity to Length makes GetBuffer return only the serialized
                    // bytes, without the stream's unused buffer tail.
                    tempfile.Capacity = (int)tempfile.Length;
                    var bytesToWrite = tempfile.GetBuffer();
                    _fileGateway.WriteBytes(filePath, bytesToWrite);
                }
            }
        }
    }
}
