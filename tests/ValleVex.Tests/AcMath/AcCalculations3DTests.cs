/*
 * 3D helpers and ObjectBounds are checked against hand-worked cases. A plane is given either as an
 * AcPlane or as a line whose start point lies on the plane and whose direction is the normal, so
 * (2, 3, 7) projects onto z = 1.
 */
using System;
using ValleVex.AcMath;
using ValleVex.AcMath.Bounds;

namespace ValleVex.Tests.AcMath
{
    public class AcCalculations3DTests
    {
        [Fact]
        public void ProjectPointToPlane()
        {
            var planeNormal = new AcLine(new AcPoint(0, 0, 1), new AcPoint(0, 0, 3));

            AcAssert.Near(new AcPoint(2, 3, 1), AcCalculations3D.ProjectPointToPlane(planeNormal, new AcPoint(2, 3, 7)));
        }

        [Fact]
        public void RayPlaneIntersection_ThroughAcPlane()
        {
            var plane = new AcPlane(new AcPoint(0, 0, 2), AcPoint.UnitVectorZ);

            // The hit at z = 2 lies beyond the given end point, so the line is treated as an
            // unbounded ray.
            AcAssert.Near(new AcPoint(1, 1, 2), AcCalculations3D.GetIntersectionPointBetweenRayAndPlane(new AcLine(new AcPoint(1, 1, 0), new AcPoint(1, 1, 1)), plane));
        }

        [Theory]
        [InlineData(1, 3, true)]
        [InlineData(2, 3, true)] // end point in the plane
        [InlineData(-1, 1, false)]
        public void IsLineIntersectingPlane(double startZ, double endZ, bool expected)
        {
            var line = new AcLine(new AcPoint(5, 5, startZ), new AcPoint(6, 7, endZ));

            Assert.Equal(expected, AcCalculations3D.IsLineIntersectingPlane(line, new AcPlane(new AcPoint(0, 0, 2), AcPoint.UnitVectorZ)));
            Assert.Equal(expected, line.IsLineIntersectingPlane(new AcLine(new AcPoint(0, 0, 2), new AcPoint(0, 0, 5))));
        }

        [Fact]
        public void CircularSegment_WorkedExamples()
        {
            // For chord 6 and radius 5, the half angle is asin(3/5) ≈ 0.6435, so θ ≈ 1.287. The
            // area is 12.5·(θ − sin θ) = 12.5·(1.287 − 0.96) ≈ 4.09, and the arc is 5θ ≈ 6.44. A
            // radius of 2 is below the half chord of 3, so the chord length is returned instead.
            Assert.Equal(4.09, AcCalculations3D.CalculateCircularSegmentArea(AcPoint.Origin, new AcPoint(6, 0), 5), 2);
            Assert.Equal(6.44, AcCalculations3D.GetArcLength(AcPoint.Origin, new AcPoint(6, 0), 5), 2);
            Assert.Equal(6, AcCalculations3D.GetArcLength(AcPoint.Origin, new AcPoint(6, 0), 2), 9); // radius too small: chord
        }

        [Fact]
        public void Angles()
        {
            // The points are 3 apart horizontally and rise 3, giving π/4. The vector lengths do
            // not affect the angles below.
            Assert.Equal(Math.PI / 4, AcCalculations3D.GetVerticalAngleBetweenPoints(new AcPoint(1, 1, 1), new AcPoint(1, 4, 4)), 9);
            Assert.Equal(Math.PI / 2, AcCalculations3D.CalculateAngleBetweenVectors(AcPoint.UnitVectorX, new AcPoint(0, 0, 3)), 9);
            Assert.Equal(Math.PI, AcCalculations3D.GetSmallestAngleBetweenVectors(AcPoint.UnitVectorY, new AcPoint(0, -2, 0)), 9);
        }

        [Fact]
        public void ObjectBounds_GrowsPerAxis()
        {
            var bounds = new ObjectBounds(new AcPoint(1, 5, -2));
            bounds.IncreaseBounds(new AcPoint(3, -1, 4));

            AcAssert.Near(new AcPoint(1, -1, -2), bounds.MinBounds);
            AcAssert.Near(new AcPoint(3, 5, 4), bounds.MaxBounds);
            // The centre is the per-axis midpoint of the minimum and maximum bounds.
            AcAssert.Near(new AcPoint(2, 2, 1), bounds.CenterPoint);
        }
    }
}
