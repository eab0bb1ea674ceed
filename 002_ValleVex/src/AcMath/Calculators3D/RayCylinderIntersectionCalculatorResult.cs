/*
 * Holds the result of a ray-cylinder intersection: a flag, a point, a projection and a distance;
 * it has no behaviour of its own.
 */
namespace ValleVex.AcMath.Calculators3D
{
    public class RayCylinderIntersectionCalculatorResult
    {
        public bool IsIntersected { get; set; }
        public AcPoint IntersectionPoint { get; set; }
        public AcPoint Projection { get; set; }
        public double Distance { get; set; }
    }
}
