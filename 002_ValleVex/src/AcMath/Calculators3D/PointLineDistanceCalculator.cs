/*
 * Computes the shortest 3D distance from a point to a segment, or to the nearest of several
 * segments. It starts with the distance to StartPoint and replaces it with the EndPoint distance
 * if that is shorter. The perpendicular foot from PointRayDistanceCalculator is tried only when
 * the point lies above the planes of both the line and its reversed copy. Each candidate replaces
 * the current result only when strictly shorter.
 */
using System.Collections.Generic;
using ValleVex.AcMath.Calculators;

namespace ValleVex.AcMath.Calculators3D
{
    public struct PointLineDistance : IDistanceResult
    {
        public double Distance { get; set; }
        public AcPoint AtThisPoint { get; set; }
        public AcPoint AtThisPointOnLine { get; set; }
    }

    public class PointLineDistanceCalculator : IDistanceCalculator<PointLineDistance, AcPoint, AcLine>
    {
        /// <summary>
        /// For an empty list the result keeps double.MaxValue and unset points. On equal distances
        /// the earlier line is kept.
        /// </summary>
        public PointLineDistance CalculateShortestDistance(AcPoint point, List<AcLine> lines)
        {
            var pointLineDistance = new PointLineDistance();

            pointLineDistance.Distance = double.MaxValue;

            foreach (var line in lines)
            {
                var distanceInfo = CalculateShortestDistance(point, line);
                if (distanceInfo.Distance < pointLineDistance.Distance)
                {
                    pointLineDistance = distanceInfo;
                }
            }
            return pointLineDistance;
        }

        public PointLineDistance CalculateShortestDistance(AcPoint point, AcLine line)
        {
            // StartPoint is the first candidate, so it wins any tie with the other candidates.
            var shortestDistance = SetDistanceToPoint(point, line);

            var distanceFromEndPoint = AcCalculations3D.GetDistance(line.EndPoint, point);
            if (DistanceIsShorterToEndpoint(distanceFromEndPoint, shortestDistance))
            {
                shortestDistance.Distance = distanceFromEndPoint;
                shortestDistance.AtThisPointOnLine = line.EndPoint;
                shortestDistance.AtThisPoint = shortestDistance.AtThisPointOnLine;
            }

            // A check to see if we need to check the distance to the "backwards" ray of the line
            // and busts some computation time if we don't need it.
            // A: Is the point even above the line?
            // B: Is the point above the "other" way of the line as well?
            var inverseLine = AcLine.FromPoints(line.EndPoint, line.StartPoint);
            // IsPointAbovePlane is asked once for the line and once for its reversed copy. Only
            // when both hold is the foot between the ends considered, which skips the ray
            // computation otherwise.
            var pointIsAboveLine = AcCalculations3D.IsPointAbovePlane(point, line);
            var pointIsAboveInverseLine = AcCalculations3D.IsPointAbovePlane(point, inverseLine);
            if (pointIsAboveLine && pointIsAboveInverseLine)
            {
                var pointRayDistanceCalculator = new PointRayDistanceCalculator();
                // The line is passed as a ray, so the foot may come from the extended line. It is
                // used only if it beats both endpoints.
                var pointRayDistanceInfo = pointRayDistanceCalculator.CalculateShortestDistance(point, line);
                if (pointRayDistanceInfo.Distance < shortestDistance.Distance)
                {
                    shortestDistance.Distance = pointRayDistanceInfo.Distance;
                    shortestDistance.AtThisPointOnLine = pointRayDistanceInfo.AtThisPointOnRay;
                    shortestDistance.AtThisPoint = shortestDistance.AtThisPointOnLine;
                }
            }

            return shortestDistance;
        }

        /// <summary>
        /// This is a strict less-than comparison against the current best distance.
        /// </summary>
        private static bool DistanceIsShorterToEndpoint(double distanceFromEnd, PointLineDistance result)
        {
            return distanceFromEnd < result.Distance;
        }

        /// <summary>
        /// This builds the StartPoint candidate, with AtThisPoint equal to the point on the line.
        /// </summary>
        private static PointLineDistance SetDistanceToPoint(AcPoint point, AcLine line)
        {
            return new PointLineDistance
            {
                Distance = AcCalculations3D.GetDistance(line.StartPoint, point),
                AtThisPointOnLine = line.StartPoint,
                AtThisPoint = line.StartPoint
            };
        }
    }
}
