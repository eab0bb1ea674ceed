/*
 * Finds the shortest distance from a point to a segment, where a segment may be a line or an arc.
 * Each one is dispatched on IsArc to the arc calculator or to the 3D line calculator. The list
 * overload keeps the nearest result over all segments.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class PointSegmentDistance
    {
        public double Distance { get; set; }
        public AcPoint AtThisPointOnSegment { get; set; }
    }

    public class PointSegmentDistanceCalculator : IPointSegmentDistanceCalculator
    {
        public PointSegmentDistance CalculateShortestDistance(AcPoint point, List<AcLine> arcsOrLines)
        {
            // Starting at double.MaxValue means an empty list returns that distance with
            // AtThisPointOnSegment left unset.
            var pointSegmentDistance = new PointSegmentDistance { Distance = double.MaxValue };

            foreach (var arcOrLine in arcsOrLines)
            {
                var distanceInfo = CalculateShortestDistance(point, arcOrLine);
                // The test is strict, so on equal distances the earlier segment in the list wins.
                if (distanceInfo.Distance < pointSegmentDistance.Distance)
                {
                    pointSegmentDistance = distanceInfo;
                }
            }
            return pointSegmentDistance;
        }

        public PointSegmentDistance CalculateShortestDistance(AcPoint point, AcLine arcOrLine)
        {
            var pointSegmentDistance = new PointSegmentDistance();

            // Arcs are passed as AcLine and told apart only by IsArc.
            if (arcOrLine.IsArc)
            {
                var pointArcDistanceCalculator = new PointArcDistanceCalculator();
                var result = pointArcDistanceCalculator.CalculateShortestDistance(point, arcOrLine);

                // Only AtThisPointOnArc and Distance are copied into the result; the arc result's
                // AtThisPoint is not used.
                pointSegmentDistance.AtThisPointOnSegment = result.AtThisPointOnArc;
                pointSegmentDistance.Distance = result.Distance;
            }
            else
            {
                // The Calculators3D point-line calculator is used here, not
                // Fast2dPointLineDistanceCalculator. This keeps Z in the distance.
                var pointLineDistanceCalculator = new Calculators3D.PointLineDistanceCalculator();
                var result = pointLineDistanceCalculator.CalculateShortestDistance(point, arcOrLine);

                pointSegmentDistance.AtThisPointOnSegment = result.AtThisPointOnLine;
                pointSegmentDistance.Distance = result.Distance;
            }
            return pointSegmentDistance;
        }
    }
}
