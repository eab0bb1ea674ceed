/*
 * Adds no members; it gives the spiral element parser a type of its own.
 */
namespace Garvobex.LandXml
{
    public interface ILandXmlAlignmentSpiralParser : ILandXmlAlignmentElementParser
    {
    }
}
