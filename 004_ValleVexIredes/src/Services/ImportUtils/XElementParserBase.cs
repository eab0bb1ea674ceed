/*
 * Shared entry point for XML parsers. It loads the stream into an XDocument, hands the root
 * element to the subclass, and wraps the outcome in a ParseResult. Any exception from loading or
 * from the subclass becomes an error ParseResult carrying the exception message, so subclasses can
 * throw on bad input.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public abstract class XElementParserBase<T> : IXmlParser<T>
    {
        protected XElement RootElement;

        public abstract T ParseWithoutErrorHandling(XElement rootElement);

        public ParseResult<T> Parse(string filePath, Stream stream)
        {
            try
            {
                var doc = XDocument.Load(stream);
                var item = ParseWithoutErrorHandling(doc.Root);
                return new ParseResult<T>(filePath, item);
            }
            catch (Exception exception)
            {
                return new ParseResult<T>(filePath, ParseStatus.Error, exception.Message);
            }
        }

        /// <summary>
        /// Untyped variant that returns the same ParseResult as an object.
        /// </summary>
        public object ParseObject(string filePath, Stream stream)
        {
            return Parse(filePath, stream);
        }
    }
}
