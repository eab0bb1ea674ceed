/*
 * Finds where a ray first meets a finite capped cylinder given by two axis end points and a
 * radius. Calculate runs a side-surface test and an end-cap test independently. Each test
 * normalizes the ray direction, so every distance is measured along the ray in length units. Both
 * tests pick the nearest non-negative ray parameter through GetLowestPositiveValue, and on a miss
 * each returns a result with only IsIntersected set.
 */
using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class RayCylinderIntersectionCalculator
    {
        public RayCylinderIntersectionCalculatorResult Calculate(AcPoint cylinderStart, AcPoint cylinderEnd, double cylinderRadius,
            AcPoint rayStart, AcPoint rayDirection)
        {
            // A side hit is replaced by an end cap hit when the cap lies closer along the ray.
            var result = CalculateIntersectionOnCylinder(cylinderStart, cylinderEnd, cylinderRadius, rayStart, rayDirection);
            var capResult = CalculateIntersectionWithEndCaps(cylinderStart, cylinderEnd, cylinderRadius, rayStart, rayDirection);

            // Example: a side hit at 5 and a cap hit at 3 return the cap result; a side miss
            // returns the cap result whether or not the cap was hit.
            if (!result.IsIntersected || (capResult.IsIntersected && capResult.Distance < result.Distance))
                result = capResult;

            return result;
        }

        private RayCylinderIntersectionCalculatorResult CalculateIntersectionWithEndCaps(AcPoint cylinderStart, AcPoint cylinderEnd,
            double cylinderRadius,
            AcPoint rayStart, AcPoint rayDirection)
        {
            var result = new RayCylinderIntersectionCalculatorResult();
            // Each cap normal points along the axis, away from the opposite end.
            var startNormalNormalized = (cylinderStart - cylinderEnd).Normalize();
            var endNormalNormalized = (cylinderEnd - cylinderStart).Normalize();
            var rayDirectionNormalized = rayDirection.Normalize();

            // A ray perpendicular to the axis is parallel to both cap planes, so the plane
            // division below would divide by zero.
            if (startNormalNormalized.DotProduct(rayDirectionNormalized) == 0)
            {
                result.IsIntersected = false;
                return result;
            }

            var dStart = RayPlanIntersection(cylinderStart, startNormalNormalized, rayStart, rayDirectionNormalized);
            var dEnd = RayPlanIntersection(cylinderEnd, endNormalNormalized, rayStart, rayDirectionNormalized);

            var distance = GetLowestPositiveValue(dStart, dEnd);
            if (distance < 0)
            {
                result.IsIntersected = false;
                return result;
            }

            // distance is one of dStart or dEnd unchanged, so exact equality tells which cap won;
            // that cap's end point becomes the Projection.
            var projection = distance == dStart ? cylinderStart : cylinderEnd;
            var intersectionPoint = rayStart + (rayDirectionNormalized * distance);
            var lengthToProjectionPointFromIntersectionPoint = (intersectionPoint - projection).Length;
            // Example: with radius 1, a plane hit 1.5 from the cap's end point lies outside the
            // disc and is a miss.
            if (lengthToProjectionPointFromIntersectionPoint > cylinderRadius)
            {
                result.IsIntersected = false;
                return result;
            }

            result.IsIntersected = true;
            result.Distance = distance;
            result.IntersectionPoint = intersectionPoint;
            result.Projection = projection;
            return result;

        }

        private double RayPlanIntersection(AcPoint planePoint, AcPoint planNormal, AcPoint rayStart, AcPoint rayDirectionNormalized)
        {
            // With a unit direction, t = n·(P − O)/(n·d) is the signed distance along the ray to
            // the plane, and it is negative when the plane lies behind the start.
            var t = planNormal.DotProduct(planePoint - rayStart) / planNormal.DotProduct(rayDirectionNormalized);
            return t;
        }

        private RayCylinderIntersectionCalculatorResult CalculateIntersectionOnCylinder(AcPoint cylinderStart, AcPoint cylinderEnd, double cylinderRadius, AcPoint rayStart, AcPoint rayDirection)
        {
            var rayCylinderIntersectionResult = new RayCylinderIntersectionCalculatorResult();

            var rayOrigin = rayStart;
            var rayDirectionNormalized = rayDirection.Normalize();
            var pa = cylinderStart;
            var pb = cylinderEnd;
            var r = cylinderRadius;
            // Sets up |((O − A) + t d) × (B − A)|² = r²|B − A|², the squared distance to the
            // infinite axis line scaled by |B − A|², as a t² + b t + c = 0.
            var ba = pb - pa;
            var oc = rayOrigin - pa;
            var baxoc = oc.CrossProduct(ba);
            var bayxoc = rayDirectionNormalized.CrossProduct(ba);
            var baba = ba.DotProduct(ba);
            var a = bayxoc.DotProduct(bayxoc);
            var b = 2.0 * bayxoc.DotProduct(baxoc);
            var c = baxoc.DotProduct(baxoc) - (r * r) * baba;
            var h = b * b - 4 * a * c;

            // A negative discriminant means the line misses the infinite cylinder; a zero a means
            // the ray runs parallel to the axis, which leaves the hit to the cap test.
            if ((h < 0) || (a == 0))
            {
                rayCylinderIntersectionResult.IsIntersected=false;
                return rayCylinderIntersectionResult;
            }

            var t1 = ((-b + Math.Sqrt(h)) / (2 * a));
            var t2 = ((-b - Math.Sqrt(h)) / (2 * a));

            var distance = GetLowestPositiveValue(t1, t2);
            if (distance < 0)
            {
                rayCylinderIntersectionResult.IsIntersected = false;
                return rayCylinderIntersectionResult;
            }

            var intersectionPoint = rayOrigin + (rayDirectionNormalized * (distance));
            // Projects the hit onto the axis line. The foot lies within the segment only when its
            // distances to both ends add up to the axis length, within a tiny rounding tolerance.
            var projection = pa + (((ba.DotProduct(intersectionPoint - pa)) / baba) * ba);
            var t1ToT2 = (projection - pa).Length;
            var t2ToT3 = (pb - projection).Length;
            var total = t1ToT2 + t2ToT3;
            if (total - 0.00000000000001 > ba.Length)
            {
                rayCylinderIntersectionResult.IsIntersected=false;
                return rayCylinderIntersectionResult;
            }

            rayCylinderIntersectionResult.IsIntersected=true;
            rayCylinderIntersectionResult.IntersectionPoint = intersectionPoint;
            rayCylinderIntersectionResult.Projection = projection;
            rayCylinderIntersectionResult.Distance = distance;
            return rayCylinderIntersectionResult;
        }

        /// <summary>
        /// Example: -2 and 3 give 3, 1 and 4 give 1, and two negatives give -1; zero counts as a
        /// hit.
        /// </summary>
        private double GetLowestPositiveValue(double v1, double v2)
        {
            if (v1 > v2)
            {
                var temp = v1;
                v1 = v2;
                v2 = temp;
            }
            if (v1 < 0 && v2 < 0)
            {
                return -1;
            }
            return v1 < 0 ? v2 : v1;
        }
    }
}
