/*
 * Worked examples for the 3D calculators: distances from points to rays and segments, line, ray,
 * sphere and cylinder intersections, spherical coordinates, axis rotation and spacing points along
 * paths. Shapes are built from coordinates, mostly through the Line helper, and results are
 * compared with hand-derived points and distances. Several rows put shapes off the origin or use
 * non-unit directions so that such cases are exercised too.
 */
using System;
using System.Collections.Generic;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators3D;

namespace ValleVex.Tests.AcMath
{
    public class Calculators3DTests
    {
        /// <summary>
        /// Builds a segment from two 3D end points, in the order the rows list them.
        /// </summary>
        private static AcLine Line(double x1, double y1, double z1, double x2, double y2, double z2) =>
            new AcLine(new AcPoint(x1, y1, z1), new AcPoint(x2, y2, z2));

        [Fact]
        public void PointRayDistance_WorkedExample()
        {
            // The foot (3, 0, 0) lies past the line's second point at x = 2 and is still accepted,
            // because a ray extends beyond it. The distance is 4, the Y offset.
            var result = new PointRayDistanceCalculator().CalculateShortestDistance(new AcPoint(3, 4, 0), Line(0, 0, 0, 2, 0, 0));

            Assert.Equal(4, result.Distance, 9);
            AcAssert.Near(new AcPoint(3, 0, 0), result.AtThisPointOnRay);
        }

        [Theory]
        [InlineData(5, 3, 1, 5, 3.1622777)] // foot inside the segment
        [InlineData(-3, 4, 0, 0, 5)] // before the start
        [InlineData(13, -4, 0, 10, 5)] // after the end
        public void PointLineDistance(double x, double y, double z, double expectedX, double expectedDistance)
        {
            // Segment 0..10 on X. (5, 3, 1) projects to (5, 0, 0) at √(9 + 1) ≈ 3.162. (-3, 4, 0)
            // clamps to the start at √(9 + 16) = 5, and (13, -4, 0) clamps to (10, 0, 0), also at
            // 5.
            var result = new PointLineDistanceCalculator().CalculateShortestDistance(new AcPoint(x, y, z), Line(0, 0, 0, 10, 0, 0));

            Assert.Equal(expectedDistance, result.Distance, 6);
            AcAssert.Near(expectedX, 0, result.AtThisPointOnLine);
        }

        [Theory]
        [InlineData(0, 2, 0, 2, 0, 2, true)]
        [InlineData(1, -1, 0, 1, 1, 0, false)] // skew
        [InlineData(3, 4, 3, 3, 5, 3, false)] // would meet beyond both ends
        public void LineLineIntersection(double x1, double y1, double z1, double x2, double y2, double z2, bool expected)
        {
            // The reference diagonal runs from (0, 0, 0) to (2, 2, 2). The line x = 1 in the plane
            // z = 0 never meets it. The carriers of the third row meet at (3, 3, 3), past the
            // diagonal's end and before the other segment's start at y = 4.
            var result = new LineLineIntersectionCalculator().CalculateIntersection(Line(0, 0, 0, 2, 2, 2), Line(x1, y1, z1, x2, y2, z2));

            Assert.Equal(expected, result.AreIntersecting);
            if (expected)
            {
                AcAssert.Near(new AcPoint(1, 1, 1), result.IntersectionPoint);
            }
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(3, false)]
        public void LineRayIntersection_RayIsUnbounded(double rayX, bool expected)
        {
            // The ray starts at y = 5 and points toward y = 4, yet it reaches y = 0, so it runs
            // past its second point. At x = 3 the crossing misses the segment 0..2 and
            // intersecting is false, but the intersection point is still filled.
            var result = new LineRayIntersectionCalculator().CalculateIntersection(Line(0, 0, 0, 2, 0, 0), Line(rayX, 5, 0, rayX, 4, 0));

            Assert.Equal(expected, result.AreIntersecting);
            AcAssert.Near(new AcPoint(rayX, 0, 0), result.IntersectionPoint);
        }

        [Theory]
        [InlineData(-5, 0, -4, 0, true, -1)] // enters the near side
        [InlineData(0, 0, 1, 0, true, 1)] // starts inside: exit point
        [InlineData(-5, 0, -6, 0, false, 0)] // points away
        [InlineData(-5, 2, -4, 2, false, 0)] // passes by
        public void RaySphereIntersection(double x1, double y1, double x2, double y2, bool expected, double expectedX)
        {
            // The centre is placed away from the origin and the radius is 1. Rays offset by 2 from
            // the centre pass outside the sphere, and a ray starting at the centre reports its
            // exit at +1.
            var center = new AcPoint(10, 20, 30);
            var ray = new AcLine(center + new AcPoint(x1, y1), center + new AcPoint(x2, y2));

            var result = new RaySphereIntersectionCalculator().Calculate(ray, center, 1);

            Assert.Equal(expected, result.DoesIntersect);
            if (expected)
            {
                AcAssert.Near(center + new AcPoint(expectedX, 0), result.IntersectionPoint);
            }
        }

        [Theory]
        [InlineData(5, 0, 5, -1, 0, 0, true, 4, 1, 5)] // curved side
        [InlineData(0.5, 0, -5, 0, 0, 1, true, 5, 0.5, 0)] // along the axis: start cap
        [InlineData(0.5, 0, 15, 0, 0, -1, true, 5, 0.5, 10)] // end cap
        [InlineData(0.5, 0, 11, 0.5, 0, -2, true, 1.0307764064044151, 0.75, 10)] // end cap before the side it leaves by
        [InlineData(5, 5, 5, 0, 0, 1, false, 0, 0, 0)] // parallel, outside the radius
        [InlineData(5, 0, 5, 1, 0, 0, false, 0, 0, 0)] // pointing away
        public void RayCylinderIntersection(double x, double y, double z, double dx, double dy, double dz,
            bool expected, double expectedDistance, double hitX, double hitZ)
        {
            // The cylinder's axis runs from z = 0 to z = 10 with radius 1. In the fourth row the
            // direction (0.5, 0, -2) reaches the cap z = 10 at step 0.5, so the offset is (0.25,
            // 0, -1) and the expected distance is √1.0625 ≈ 1.0308. Distance is therefore a true
            // length and not a multiple of the direction. Projection is the hit point's foot on
            // the axis.
            var result = new RayCylinderIntersectionCalculator().Calculate(
                AcPoint.Origin, new AcPoint(0, 0, 10), 1, new AcPoint(x, y, z), new AcPoint(dx, dy, dz));

            Assert.Equal(expected, result.IsIntersected);
            if (expected)
            {
                Assert.Equal(expectedDistance, result.Distance, 9);
                AcAssert.Near(new AcPoint(hitX, 0, hitZ), result.IntersectionPoint);
                AcAssert.Near(new AcPoint(0, 0, hitZ), result.Projection);
            }
        }

        [Theory]
        [InlineData(0, Math.PI / 2, 1, 0, 0)] // worked example
        [InlineData(3 * Math.PI / 2, Math.PI / 2, 0, -1, 0)] // phi wraps into [0, 2pi)
        [InlineData(Math.PI / 4, Math.PI / 4, 0.5, 0.5, 0.7071068)]
        public void SphericalCoordinates_BothWays(double phi, double theta, double x, double y, double z)
        {
            // φ = 0 with θ = π/2 gives (1, 0, 0), so θ is measured from +Z and φ from +X in the XY
            // plane. For π/4 and π/4: x = y = sin 45°·cos 45° = 0.5 and z = cos 45° ≈ 0.707.
            AcAssert.Near(new AcPoint(x, y, z), SphericalCoordinateCalculator.ConvertSphericalCoordinatesToCartesianCoordinate(phi, theta));

            // Scaling by 3 shows the reverse conversion returns the same angles for any radius. φ
            // = 3π/2 must come back as itself, not as -π/2.
            var back = SphericalCoordinateCalculator.ConvertCartesianCoordinatesToSphericalCoordinates(new AcPoint(x, y, z) * 3);
            Assert.Equal(phi, back.PhiRad, 6);
            Assert.Equal(theta, back.ThetaRad, 6);
        }

        [Theory]
        [InlineData(0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 1, 0)] // around Z
        [InlineData(1, 1, 0, 1, 1, 5, 2, 1, 3, 1, 2, 3)] // axis off the origin, not unit length
        [InlineData(0, 0, 0, 2, 0, 0, 0, 1, 0, 0, 0, 1)] // around X
        [InlineData(0, 0, 0, 0, 3, 0, 0, 0, 1, 1, 0, 0)] // around Y
        public void AxisRotation_QuarterTurnCounterclockwise(double ax1, double ay1, double az1, double ax2, double ay2, double az2,
            double x, double y, double z, double expectedX, double expectedY, double expectedZ)
        {
            // The axis is the line from its first to its second point, and its length does not
            // matter. In the second row the point (2, 1, 3) sits 1 along +X from the axis x = 1, y
            // = 1, and a quarter turn moves it to 1 along +Y, which is (1, 2, 3).
            var rotated = new AxisRotationCalculator().RotateCcwAroundAxis(Line(ax1, ay1, az1, ax2, ay2, az2), Math.PI / 2, new AcPoint(x, y, z));

            AcAssert.Near(new AcPoint(expectedX, expectedY, expectedZ), rotated);
        }

        [Theory]
        [InlineData(10, 3, 4)] // worked example
        [InlineData(5, 2, 3)] // 2.5 rounds to even
        public void PointsAlongLines_CalculateNrOfPoints(double length, double spacing, int expected)
        {
            // Both rows match round(length / spacing) + 1. 10 / 3 ≈ 3.33 rounds to 3, giving 4
            // points. 5 / 2 = 2.5 rounds to 2, giving 3 points.
            Assert.Equal(expected, new PointsAlongLinesCalculator().CalculateNrOfPoints(length, spacing));
        }

        [Fact]
        public void PointsAlongLines_WalksAcrossLineJoints()
        {
            var lines = new List<AcLine> { Line(0, 0, 0, 4, 0, 0), Line(4, 0, 0, 4, 6, 0) };

            // The path is 4 + 6 = 10 long, so a spacing of 2.5 yields points at 0, 2.5, 5, 7.5 and
            // 10. The one at 5 lies 1 past the joint (4, 0), at (4, 1).
            var result = new PointsAlongLinesCalculator().CalculateWithDesiredSpacing(lines, 2.5);

            Assert.Equal(2.5, result.DistanceBetweenPoints, 9);
            Assert.Equal(5, result.Points.Count);
            AcAssert.Near(4, 1, result.Points[2]);
            AcAssert.Near(4, 6, result.Points[4]);
        }

        [Fact]
        public void PointsAlongLines_WalksAlongAnArc()
        {
            var halfCircle = new AcLine(0, 0, 2, 0, 1, true);

            // The half circle is π long, so 3 points are spaced π / 2 apart along the arc, and the
            // middle one is the top (1, 1).
            var result = new PointsAlongLinesCalculator().CalculateWithNrOfPoints(new List<AcLine> { halfCircle }, 3);

            Assert.Equal(Math.PI / 2, result.DistanceBetweenPoints, 9);
            AcAssert.Near(0, 0, result.Points[0]);
            AcAssert.Near(1, 1, result.Points[1]);
            AcAssert.Near(2, 0, result.Points[2]);
        }
    }
}
