/*
 * A line given a non-zero radius becomes an arc whose side follows the clockwise flag. Its centre,
 * length, midpoint, normals and wedge test are checked, along with the round trip between distance
 * along the line and the point at that distance. The tests also fix how lookout angles become end
 * points, and a few AcPoint rules.
 */
using System;
using ValleVex.AcMath;

namespace ValleVex.Tests.AcMath
{
    /// <summary>
    /// A clockwise arc has its centre right of start -> end and is never more than half a circle.
    /// </summary>
    public class AcLineTests
    {
        /// <summary>
        /// Chord 2 with radius 1 is a diameter, so the centre is the chord midpoint and the length
        /// is π. For the quarter arc, travelling along (−1, 1) puts the clockwise centre at (1, 1),
        /// so the midpoint is 1 − √½ ≈ 0.2929 on both axes.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 2, 0, true, 1, 0, 1, 1, Math.PI)] // clockwise along +X bulges up
        [InlineData(0, 0, 2, 0, false, 1, 0, 1, -1, Math.PI)]
        [InlineData(1, 0, 0, 1, false, 0, 0, 0.7071068, 0.7071068, Math.PI / 2)]
        [InlineData(1, 0, 0, 1, true, 1, 1, 0.2928932, 0.2928932, Math.PI / 2)]
        public void Arc_CenterMiddleAndLength(double x1, double y1, double x2, double y2, bool clockwise,
            double centerX, double centerY, double middleX, double middleY, double length)
        {
            var arc = new AcLine(x1, y1, x2, y2, 1, clockwise);

            AcAssert.Near(centerX, centerY, arc.CreateCircleFromArc().Center);
            Assert.Equal(length, arc.Length, 9);
            AcAssert.Near(middleX, middleY, arc.CalculatePointAtDistanceIntoLine(length / 2));
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1.5, true)]
        [InlineData(1.5, false)]
        public void DistanceIntoLine_IsInverseOfPointAtDistance(double radius, bool clockwise)
        {
            // The chord √5 ≈ 2.24 fits within radius 1.5 (diameter 3), and radius 0 covers the
            // straight case.
            var line = new AcLine(new AcPoint(1, 1, 2), new AcPoint(3, 0, 2), radius, clockwise);

            var point = line.CalculatePointAtDistanceIntoLine(0.3 * line.Length);

            Assert.Equal(0.3 * line.Length, line.GetDistanceIntoLineForPoint(point), 9);
        }

        [Fact]
        public void DistanceIntoLine_ProjectsPointOntoStraightLine()
        {
            Assert.Equal(4, new AcLine(AcPoint.Origin, new AcPoint(10, 0)).GetDistanceIntoLineForPoint(new AcPoint(4, 3)), 9);
        }

        [Theory]
        [InlineData(0, false, 5, 2, 0, 1)] // line: left of travel
        [InlineData(1, true, 1, 1, 0, 1)] // clockwise arc: away from the centre
        [InlineData(1, false, 1, -1, 0, 1)] // counterclockwise arc: towards the centre
        public void NormalInXYPlane_PointsLeftOfTravel(double radius, bool clockwise, double x, double y, double expectedX, double expectedY)
        {
            var line = new AcLine(0, 0, 2, 0, radius, clockwise);

            AcAssert.Near(expectedX, expectedY, line.GetNormalInXYPlaneAtPoint(new AcPoint(x, y)));
        }

        [Theory]
        [InlineData(2, 2, true)]
        [InlineData(5, 0, true)] // on the start edge
        [InlineData(-1, 1, false)]
        [InlineData(-1, -1, false)] // opposite wedge
        public void IsPointSomeWhereInInfiniteSlice(double x, double y, bool expected)
        {
            // Both arcs are centred on the origin and sweep from 0° to 90°. The wedge includes its
            // edges but excludes the opposite quadrant through the centre.
            var quarterArc = new AcLine(1, 0, 0, 1, 1, false);

            Assert.Equal(expected, quarterArc.IsPointSomeWhereInInfiniteSlice(new AcPoint(x, y)));
            Assert.Equal(expected, new AcLine(0, 1, 1, 0, 1, true).IsPointSomeWhereInInfiniteSlice(new AcPoint(x, y)));
        }

        [Theory]
        [InlineData(0, 0, 1, 2, 8)]
        [InlineData(Math.PI / 2, 0, 6, 2, 3)]
        [InlineData(Math.PI / 2, Math.PI / 2, 1, 7, 3)]
        public void FromPointLookoutDirectionAndLength(double lookoutAngle, double lookoutDirection, double x, double y, double z)
        {
            // Starting from (1, 2, 3) with length 5, lookout angle 0 points straight up to z = 8.
            // An angle of π/2 points horizontally, and the direction turns it from +X (x = 6) to
            // +Y (y = 7).
            var line = AcLine.FromPointLookoutDirectionAndLength(new AcPoint(1, 2, 3), lookoutAngle, lookoutDirection, 5);

            AcAssert.Near(new AcPoint(x, y, z), line.EndPoint);
        }

        [Fact]
        public void PointRules()
        {
            AcAssert.Near(AcPoint.UnitVectorZ, AcPoint.UnitVectorX.CrossProduct(AcPoint.UnitVectorY));
            // A negative length reverses the direction.
            AcAssert.Near(new AcPoint(-2, 0), new AcPoint(3, 0).NormalizeToLength(-2));
            AcAssert.Near(0, 1, AcPoint.CreatePointFromAngle(Math.PI / 2));
            Assert.Equal(Math.PI, new AcPoint(-1, 0).GetAngleInXYplane());
            // Point equality is exact, so a difference of 1e-12 already counts as unequal.
            Assert.False(new AcPoint(1, 2, 3) == new AcPoint(1, 2, 3 + 1e-12));
        }
    }
}
