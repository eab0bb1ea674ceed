/*
 * Finds the shortest distance between a finite segment and a ray. It first takes the ray-ray
 * closest approach. If the segment's parameter falls off the segment, it falls back to the better
 * of the two endpoint-to-ray distances.
 */
using ValleVex.AcMath.Calculators;

namespace ValleVex.AcMath.Calculators3D
{
    public struct LineRayDistance : IDistanceResult
    {
        public double Distance { get; set; }
        public AcPoint AtThisPoint { get; set; }
        public AcPoint AtThisPointOnLine { get; set; }
        public AcPoint AtThisPointOnRay { get; set; }
    }

    public class LineRayDistanceCalculator : IDistanceCalculator<LineRayDistance, AcLine, AcLine>
    {
        public LineRayDistance CalculateShortestDistance(AcLine line, AcLine ray)
        {
            var result = new LineRayDistance();

            // We have the parameterization of the lines like this:
            // sX(t) = ( s1 - s0 )t + s0
            // tX(t) = ( t1 - t0 )t + t0

            var rayRayDistanceCalculator = new RayRayDistanceCalculator();
            // The line is passed first, so ScInAlgoritm and AtThisPointOnRay1 belong to the
            // segment.
            var rayRayDistance = rayRayDistanceCalculator.CalculateShortestDistance(line, ray);

            // A ScInAlgoritm outside [0, 1] means the closest approach lies beyond the segment's
            // ends, so only its endpoints can be nearest.
            if (rayRayDistance.ScInAlgoritm < 0 || rayRayDistance.ScInAlgoritm > 1)
            {
                var pointRayDistanceCalculator = new PointRayDistanceCalculator();
                var pointRayDistanceStart = pointRayDistanceCalculator.CalculateShortestDistance(line.StartPoint, ray);
                var pointRayDistanceEnd = pointRayDistanceCalculator.CalculateShortestDistance(line.EndPoint, ray);

                // The comparison is strict, so on equal distances EndPoint is chosen.
                if (pointRayDistanceStart.Distance < pointRayDistanceEnd.Distance)
                {
                    result.Distance = pointRayDistanceStart.Distance;
                    result.AtThisPointOnLine = line.StartPoint;
                    result.AtThisPoint = line.StartPoint;
                    result.AtThisPointOnRay = pointRayDistanceStart.AtThisPointOnRay;
                }
                else
                {
                    result.Distance = pointRayDistanceEnd.Distance;
                    result.AtThisPointOnLine = line.EndPoint;
                    result.AtThisPoint = line.EndPoint;
                    result.AtThisPointOnRay = pointRayDistanceEnd.AtThisPointOnRay;
                }
            }
            else
            {
                // Inside the segment the ray-ray result is used as is. AtThisPoint mirrors the
                // point on the segment.
                result.Distance = rayRayDistance.Distance;
                result.AtThisPointOnLine = rayRayDistance.AtThisPointOnRay1;
                result.AtThisPoint = rayRayDistance.AtThisPointOnRay1;
                result.AtThisPointOnRay = rayRayDistance.AtThisPointOnRay2;
            }
            
            return result;
        }
    }
}
