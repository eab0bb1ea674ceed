/*
 * Tests whether a segment meets a ray using the ray-ray closest approach. The segment is passed
 * first.
 */
namespace ValleVex.AcMath.Calculators3D
{
    public class LineRayIntersection
    {
        public bool AreIntersecting { get; set; }

        public AcPoint IntersectionPoint { get; set; }
    }

    public class LineRayIntersectionCalculator
    {
        /// <summary>
        /// This tolerance widens the segment's [0, 1] parameter range.
        /// </summary>
        private const double Epsilon = 0.000001;

        public LineRayIntersection CalculateIntersection(AcLine line, AcLine ray)
        {
            var rayRayDistanceCalculator = new RayRayDistanceCalculator();
            var rayRayDistance = rayRayDistanceCalculator.CalculateShortestDistance(line, ray);
            // AreIntersecting depends only on ScInAlgoritm lying within [−Epsilon, 1 + Epsilon].
            // Distance and TcInAlgoritm are not consulted.
            return new LineRayIntersection
                       {
                           AreIntersecting = rayRayDistance.ScInAlgoritm >= -Epsilon
                                             &&
                                             rayRayDistance.ScInAlgoritm <= 1 + Epsilon,
                           IntersectionPoint = rayRayDistance.AtThisPointOnRay1
                       };
        }
    }
}
