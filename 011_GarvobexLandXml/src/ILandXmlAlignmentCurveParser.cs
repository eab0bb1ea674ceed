/*
 * Adds no members; it gives the curve element parser a type of its own.
 */
namespace Garvobex.LandXml
{
    public interface ILandXmlAlignmentCurveParser : ILandXmlAlignmentElementParser
    {
    }
}
