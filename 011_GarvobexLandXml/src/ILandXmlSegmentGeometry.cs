/*
 * A plan segment's end points and length, whether its points carry Z, and an optional start
 * station.
 */
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public interface ILandXmlSegmentGeometry
    {
        AcPoint Start { get; }
        AcPoint End { get; }
        double Length { get; }
        bool HasZComponent { get; }
        Maybe<double> AccumulatedLengthAtStart { get; }
    }
}
