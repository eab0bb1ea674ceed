using System.IO;
using ValleVex;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Returns an empty Maybe when the document fails validation or holds nothing readable.
    /// </summary>
    public interface ILandXmlFileParser
    {
        Maybe<LandXmlFileContent> Parse(string filePath);
        Maybe<LandXmlFileContent> Parse(Stream file);
    }
}
