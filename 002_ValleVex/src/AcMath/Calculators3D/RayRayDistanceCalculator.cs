/*
 * Computes the closest approach between the infinite lines through each AcLine's StartPoint along
 * its DeltaLine. The parameters sc and tc are not clamped, so a closest point may fall before a
 * start or past the end of a delta. AtThisPoint repeats the point on the first line.
 */
using ValleVex.AcMath.Calculators;

namespace ValleVex.AcMath.Calculators3D
{
    public class RayRayDistanceCalculator : IDistanceCalculator<RayRayDistance, AcLine, AcLine>
    {
        public RayRayDistance CalculateShortestDistance(AcLine ray1, AcLine ray2)
        {
            var distance = new RayRayDistance();
            var originRay1 = ray1.StartPoint;
            var originRay2 = ray2.StartPoint;
            var startRay1ToStartRay2 = originRay1 - originRay2;
            var deltaLineRay1 = ray1.DeltaLine;
            var deltaLineRay2 = ray2.DeltaLine;
            var deltaLine1Length2 = deltaLineRay1.DotProduct(deltaLineRay1);
            var deltaLineLineDeltaVs = deltaLineRay1.DotProduct(deltaLineRay2);
            var deltaLineLength2 = deltaLineRay2.DotProduct(deltaLineRay2);
            var deltaLineRay1StartRay1ToStartRay2 = deltaLineRay1.DotProduct(startRay1ToStartRay2);
            var deltaLineRay2StartRay1ToStartRay2 = deltaLineRay2.DotProduct(startRay1ToStartRay2);
            // With w = start1 − start2, a = d1·d1, b = d1·d2, c = d2·d2, d = d1·w and e = d2·w,
            // the code computes sc = (b e − c d)/(a c − b²) and tc = (a e − b d)/(a c − b²).
            // Parallel deltas make the denominator zero, which gives NaN or infinity.
            var sc = (deltaLineLineDeltaVs * deltaLineRay2StartRay1ToStartRay2 - deltaLineLength2 * deltaLineRay1StartRay1ToStartRay2) / (deltaLine1Length2 * deltaLineLength2 - deltaLineLineDeltaVs * deltaLineLineDeltaVs);
            var tc = (deltaLine1Length2 * deltaLineRay2StartRay1ToStartRay2 - deltaLineLineDeltaVs * deltaLineRay1StartRay1ToStartRay2) / (deltaLine1Length2 * deltaLineLength2 - deltaLineLineDeltaVs * deltaLineLineDeltaVs);

            var fromOriginRayOneToOriginRayTwo = originRay1 - originRay2;
            var mc = sc * deltaLineRay1 - (tc * deltaLineRay2);
            // Example: a line from the origin along (1,0,0) and a line from (0,1,1) along (0,0,1)
            // give sc 0, tc −1 and distance 1.
            var vc = fromOriginRayOneToOriginRayTwo + mc;
            distance.Distance = vc.Length;
            distance.AtThisPointOnRay1 = ray1.StartPoint + ray1.DeltaLine * sc;
            distance.AtThisPoint = distance.AtThisPointOnRay1;
            distance.AtThisPointOnRay2 = ray2.StartPoint + ray2.DeltaLine * tc;
            distance.ScInAlgoritm = sc;
            distance.TcInAlgoritm = tc;
            return distance;
        }
    }
}
