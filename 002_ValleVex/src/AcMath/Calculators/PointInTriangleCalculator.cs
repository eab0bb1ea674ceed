/*
 * Tests whether a point lies inside a triangle using barycentric coordinates u and v. These are
 * solved from dot products of the two edge vectors from Point1 and of the vector from Point1 to
 * the point.
 */
namespace ValleVex.AcMath.Calculators
{
    public class PointInTriangleCalculator
    {
        public bool IsPointInsideTriangle(AcPoint point, AcTriangle triangle)
        {
            var v0 = triangle.Point3 - triangle.Point1;  // v0 = CA
            var v1 = triangle.Point2 - triangle.Point1;  // v1 = CB
            var v2 = point - triangle.Point1;  // v2 = P - C
            
            var dot00 = v0.DotProduct(v0);
            var dot01 = v0.DotProduct(v1);
            var dot02 = v0.DotProduct(v2);
            var dot11 = v1.DotProduct(v1);
            var dot12 = v1.DotProduct(v2);
            
            var invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
            var u = (dot11 * dot02 - dot01 * dot12) * invDenom;
            var v = (dot00 * dot12 - dot01 * dot02) * invDenom;

            // Points on the two edges that meet at Point1 count as inside (u or v equal to 0).
            // Points on the edge from Point2 to Point3 (u+v equal to 1) count as outside.
            return (u >= 0) && (v >= 0) && (u + v < 1);
        }
    }
}
