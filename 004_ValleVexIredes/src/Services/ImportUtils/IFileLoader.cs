/*
 * Loading and parsing contracts: a loader hands a path to a typed IParser or an untyped
 * IObjectParser, and these parse a stream. IXmlParser can also parse an already loaded root
 * element without error handling.
 */
using System.IO;
using System.Xml.Schema;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface IFileLoader
    {
        ParseResult<TContainer> Load<TContainer>(string filePath, IParser<TContainer> parser);
        object LoadObject(string filePath, IObjectParser parser);
    }

    public interface IXmlParser<TContainer> : IParser<TContainer>
    {
        TContainer ParseWithoutErrorHandling(System.Xml.Linq.XElement rootElement);
    }

    public interface IParser<TContainer>
    {
        ParseResult<TContainer> Parse(string filePath, Stream stream);
    }

    public interface IObjectParser
    {
        object ParseObject(string filePath, Stream stream);
    }

    public interface INamedParser
    {
        string ParserName { get; }
    }
}
