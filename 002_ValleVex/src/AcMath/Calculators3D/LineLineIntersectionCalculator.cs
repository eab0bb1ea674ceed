/*
 * Decides whether two line segments intersect in 3D. It uses the ray-ray closest approach and
 * requires a near-zero gap with both line parameters within [0, 1].
 */
namespace ValleVex.AcMath.Calculators3D
{
    public class LineLineIntersection
    {
        public bool AreIntersecting { get; set; }
        public AcPoint IntersectionPoint { get; set; }
    }

    public class LineLineIntersectionCalculator
    {
        /// <summary>
        /// The same tolerance serves as the distance threshold and as the slack on each parameter's
        /// range.
        /// </summary>
        private const double Epsilon = 0.000001;

        public LineLineIntersection CalculateIntersection(AcLine line1, AcLine line2)
        {
            var rayRayDistanceCalculator = new RayRayDistanceCalculator();
            var rayRayDistance = rayRayDistanceCalculator.CalculateShortestDistance(line1, line2);

            // IntersectionPoint is set to the closest point on line1 even when AreIntersecting is
            // false.
            return new LineLineIntersection
            {
                AreIntersecting = rayRayDistance.Distance < Epsilon
                                  && rayRayDistance.ScInAlgoritm >= -Epsilon
                                  && rayRayDistance.ScInAlgoritm <= (1 + Epsilon)
                                  && rayRayDistance.TcInAlgoritm >= -Epsilon
                                  && rayRayDistance.TcInAlgoritm <= (1 + Epsilon),
                IntersectionPoint = rayRayDistance.AtThisPointOnRay1
            };
        }
    }
}
