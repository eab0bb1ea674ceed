/*
 * Adds no members; it gives the line element parser a type of its own.
 */
namespace Garvobex.LandXml
{
    public interface ILandXmlAlignmentLineParser : ILandXmlAlignmentElementParser
    {
    }
}
