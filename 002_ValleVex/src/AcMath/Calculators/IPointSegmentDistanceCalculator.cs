/*
 * Declares the shortest distance from a point to one AcLine or to a list of them, both returning
 * PointSegmentDistance.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public interface IPointSegmentDistanceCalculator
    {
        PointSegmentDistance CalculateShortestDistance(AcPoint point, List<AcLine> arcsOrLines);
        PointSegmentDistance CalculateShortestDistance(AcPoint point, AcLine arcOrLine);
    }
}
