/*
 * Contract that supplies an ILandXmlFileParser through Create.
 */
using Garvobex.LandXml;

namespace Garvobex.Um.Core
{
    public interface ILandXmlFileParserFactory
    {
        ILandXmlFileParser Create();
    }
}
