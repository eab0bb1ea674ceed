/*
 * Holds whether a ray hit a sphere and, when it did, the hit point.
 */
namespace ValleVex.AcMath.Calculators3D
{
    public class RaySphereIntersection
    {
        public bool DoesIntersect { get; set; }

        public AcPoint IntersectionPoint { get; set; }
    }

}
