/*
 * Computes the shortest distance from a point to an arc. If the point lies in the arc's slice, it
 * is pushed radially onto the arc. Otherwise the nearer of the two endpoints is taken.
 */
namespace ValleVex.AcMath.Calculators
{
    public struct PointArcDistance : IDistanceResult
    {
        public double Distance { get; set; }
        public AcPoint AtThisPoint { get; set; }
        public AcPoint AtThisPointOnArc { get; set; }
    }

    public class PointArcDistanceCalculator : IDistanceCalculator<PointArcDistance, AcPoint, AcLine>
    {
        public PointArcDistance CalculateShortestDistance(AcPoint point, AcLine arc)
        {
            var distanceResult = new PointArcDistance();
            var pointWithCorrectZ = point;
            // Z is set to the arc's start Z so that the radial vector from the slice center is
            // measured at the arc's height.
            pointWithCorrectZ.Z = arc.StartPoint.Z;

            // The slice test uses the original point, not the Z-adjusted copy.
            if (arc.IsPointSomeWhereInInfiniteSlice(point))
            {
                var sliceCenter = arc.CalculateSliceCenterPoint();

                var pointFromCenter = pointWithCorrectZ - sliceCenter;

                // Example: with the center at (0,0) and radius 2, a point at (3,4) maps to
                // (1.2,1.6). Distance is then measured in 3D from the original point, so any Z
                // offset counts toward it.
                distanceResult.AtThisPointOnArc = sliceCenter + pointFromCenter.NormalizeToLength(arc.Radius);
                // In this struct AtThisPoint holds the arc point, not the input point.
                distanceResult.AtThisPoint = distanceResult.AtThisPointOnArc;
                distanceResult.Distance = AcCalculations3D.GetDistance(point, distanceResult.AtThisPointOnArc);
            }
            else
            {
                distanceResult.AtThisPointOnArc = arc.StartPoint;
                distanceResult.AtThisPoint = distanceResult.AtThisPointOnArc;
                distanceResult.Distance = AcCalculations3D.GetDistance(point, arc.StartPoint);

                var distanceToEndpoint = AcCalculations3D.GetDistance(point, arc.EndPoint);
                // The comparison is strict, so when both endpoints are equally distant StartPoint
                // is kept.
                if (distanceToEndpoint < distanceResult.Distance)
                {
                    distanceResult.Distance = distanceToEndpoint;
                    distanceResult.AtThisPointOnArc = arc.EndPoint;
                    distanceResult.AtThisPoint = distanceResult.AtThisPointOnArc;
                }
            }
            return distanceResult;
        }
    }
}
