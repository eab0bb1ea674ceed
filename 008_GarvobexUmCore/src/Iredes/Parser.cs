/*
 * Reads a document in two passes over the same stream: XmlSerializer builds the typed object, then
 * a plain XmlReader pass collects the text of every comment node. Both passes use a reader that
 * accepts fragments and predeclares the Def and IR prefixes. The stream must be seekable, and it
 * stays open after each reader is disposed because XmlReaderSettings leaves CloseInput false,
 * which is what lets it be rewound between the passes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes
{
    public static class Parser
    {
        public static T Parse<T>(Stream stream) where T : IredesDocument
        {
            var data = ParseData<T>(stream);

            // The comment pass must start again from the beginning; Seek throws on a non-seekable
            // stream.
            stream.Seek(0, SeekOrigin.Begin);

            // ToList runs the lazy iterator now, while the stream is still positioned and open.
            data.Comments = ParseComments(stream).ToList();

            return data;
        }

        private static T ParseData<T>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(T));

            using (var xmlReader = CreateReader(stream))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        private static IEnumerable<string> ParseComments(Stream stream)
        {
            using (var reader = CreateReader(stream))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Comment)
                    {
                        yield return reader.Value;
                    }
                }
            }
        }

        private static XmlReader CreateReader(Stream stream)
        {
            var namespaceManager = new XmlNamespaceManager(new NameTable());
            namespaceManager.AddNamespace("Def", "http://www.iredes.org/xml/DrillRig");
            namespaceManager.AddNamespace("IR", "http://www.iredes.org/xml");

            // Fragment conformance accepts input that isn't a single well-formed document, and the
            // parser context lets the Def and IR prefixes resolve even when the XML never declares
            // them.
            var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            return XmlReader.Create(stream, settings, new XmlParserContext(null, namespaceManager, null, XmlSpace.None));
        }
    }
}
