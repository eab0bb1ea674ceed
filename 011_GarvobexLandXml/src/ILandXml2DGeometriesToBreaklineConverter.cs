/*
 * Contract that turns one alignment segment, with the profile heights, its start station and a
 * step length, into a breakline.
 */
using System.Collections.Generic;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public interface ILandXml2DGeometriesToBreaklineConverter
    {
        Breakline Convert(ILandXmlSegmentGeometry landXmlSegment, List<AcLine> heights, double accumulatedLength, double stepLength);
    }
}
