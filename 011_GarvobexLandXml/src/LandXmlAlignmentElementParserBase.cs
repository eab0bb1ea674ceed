/*
 * Builds a one-piece profile for an element parsed without one: a straight AcLine from (station,
 * start Z) to (station + length, end Z), or at height 0 without Z; e.g. station 100, length 50 and
 * Z 10 to 20 give 15 at station 125.
 */
using System.Collections.Generic;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class LandXmlAlignmentElementParserBase
    {
        protected static List<AcLine> CreateLocalHeightCurve(double accumulatedLength, ILandXmlSegmentGeometry geometry)
        {
            List<AcLine> localHeights;
            if (geometry.HasZComponent)
            {
                localHeights = new List<AcLine>{new AcLine(new AcPoint(accumulatedLength, geometry.Start.Z), new AcPoint(accumulatedLength + geometry.Length, geometry.End.Z))};
            }
            else
            {
                localHeights = new List<AcLine> { new AcLine(new AcPoint(accumulatedLength, 0), new AcPoint(accumulatedLength + geometry.Length, 0)) };
            }

            return localHeights;
        }
    }
}
