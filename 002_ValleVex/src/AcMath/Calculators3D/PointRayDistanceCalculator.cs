/*
 * Computes the perpendicular distance from a point to the infinite line through ray. It projects
 * the vector from the ray start onto the ray direction and measures the remaining component.
 */
using ValleVex.AcMath.Calculators;

namespace ValleVex.AcMath.Calculators3D
{
    public struct PointRayDistance : IDistanceResult
    {
        public double Distance { get; set; }
        public AcPoint AtThisPoint { get; set; }
        public AcPoint AtThisPointOnRay { get; set; }
    }

    public class PointRayDistanceCalculator : IDistanceCalculator<PointRayDistance, AcPoint, AcLine>
    {
        public PointRayDistance CalculateShortestDistance(AcPoint point, AcLine ray)
        {
            var distanceResult = new PointRayDistance();
            // Calculate the distance between the delta vector (startpoint of ray -> p)
            // and its projection onto the ray

            var deltaLineBetweenStartOfRayAndPoint = AcLine.FromPoints(ray.StartPoint, point);

            // DeltaLine / Length gives a unit direction, so a zero-length ray has no defined
            // direction.
            var normalizedRayFromOrigin = AcLine.FromPointAndDeltaLine(ray.StartPoint, ray.DeltaLine / ray.Length);

            // This is the scalar projection times the unit direction. Example: a ray from (0,0) to
            // (2,0) and a point (1,3) give 2/2 × (1,0) = (1,0), leaving (0,3) with distance 3.
            var projection = (deltaLineBetweenStartOfRayAndPoint.DeltaLine.DotProduct(ray.DeltaLine) / ray.Length) * normalizedRayFromOrigin.DeltaLine;
            var distancePrjDeltaToRay = deltaLineBetweenStartOfRayAndPoint.DeltaLine - projection;
            distanceResult.Distance = distancePrjDeltaToRay.Length;
            // The projection is not clamped, so the foot can lie before StartPoint or past
            // EndPoint.
            distanceResult.AtThisPointOnRay = ray.StartPoint + projection;
            // AtThisPoint holds the input point here, not the point on the ray.
            distanceResult.AtThisPoint = point;

            return distanceResult;
        }
    }
}
