using System.Collections.Generic;
using System.Xml.Linq;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Parses one CoordGeom child into a breakline and the station after it.
    /// </summary>
    public interface ILandXmlAlignmentElementParser
    {
        bool CanParse(string elementName);
        (Breakline breakline, double accumulatedLength) Parse(double accumulatedLength, List<AcLine> heights, XElement lineSegmentElement);
    }
}
