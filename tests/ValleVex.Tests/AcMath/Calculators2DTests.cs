/*
 * Worked examples for the 2D calculators: circle, line and arc intersections, closest points and
 * distances, point-in-shape tests and two small formulas. Each test builds its shapes inline,
 * calls one calculator and compares the result with hand-derived coordinates through
 * AcAssert.Near. The data rows cover the boundary cases: touching, parallel, collinear, clamped
 * and on-edge.
 */
using System;
using System.Collections.Generic;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;

namespace ValleVex.Tests.AcMath
{
    public class Calculators2DTests
    {
        [Fact]
        public void RayCircleIntersection_WorkedExample()
        {
            // The line runs from x = -2 to x = 2, so both crossings of the unit circle fall
            // between its end points and both within-limits flags must be true. The test expects
            // (1, 0) to be reported first.
            var result = new RayCircleIntersectionCalculator().CalculateIntersection(
                new AcLine(new AcPoint(-2, 0), new AcPoint(2, 0)), new AcCircle { Center = AcPoint.Origin, Radius = 1 });

            Assert.True(result.DoesIntersect);
            AcAssert.Near(1, 0, result.Intersection1);
            AcAssert.Near(-1, 0, result.Intersection2);
            Assert.True(result.Intersection1IsWithinLineLimits && result.Intersection2IsWithinLineLimits);
        }

        [Fact]
        public void CircleCircleIntersection_WorkedExample()
        {
            // The centres are 8 apart, so each point lies 8 / 2 = 4 along the axis, at a height of
            // √(5² − 4²) = 3. The test expects the point below the axis first.
            var result = new CircleCircleIntersectionCalculator().CalculateIntersection(
                new AcCircle { Center = AcPoint.Origin, Radius = 5 }, new AcCircle { Center = new AcPoint(8, 0), Radius = 5 });

            Assert.Equal(2, result.IntersectionPoints.Count);
            AcAssert.Near(4, -3, result.IntersectionPoints[0]);
            AcAssert.Near(4, 3, result.IntersectionPoints[1]);
        }

        /// <summary>
        /// Distance 10 = 5 + 5 gives one tangent point. Distance 20 &gt; 10 gives none. A circle of
        /// radius 1 at distance 1 lies wholly inside the radius-5 circle. Identical circles have
        /// endless common points and are expected to report zero.
        /// </summary>
        [Theory]
        [InlineData(10, 5, 1)] // touching from outside
        [InlineData(20, 5, 0)] // apart
        [InlineData(1, 1, 0)] // inside the other
        [InlineData(0, 5, 0)] // same circle
        public void CircleCircleIntersection_Cases(double secondCenterX, double secondRadius, int expectedCount)
        {
            var result = new CircleCircleIntersectionCalculator().CalculateIntersection(
                new AcCircle { Center = AcPoint.Origin, Radius = 5 }, new AcCircle { Center = new AcPoint(secondCenterX, 0), Radius = secondRadius });

            Assert.Equal(expectedCount, result.IntersectionPoints.Count);
        }

        // Line-line, line-arc both ways, arc-arc; the arcs are clockwise half circles bulging to +Y.
        [Theory]
        [InlineData(0, 0, 2, 2, 0, 0, 2, 2, 0, 0, 1, 1)]
        [InlineData(1, -2, 1, 2, 0, 0, 0, 2, 0, 1, 1, 1)]
        [InlineData(0, 0, 2, 0, 1, 1, -2, 1, 2, 0, 1, 1)]
        [InlineData(0, 0, 2, 0, 1, 1, 0, 3, 0, 1, 1.5, 0.8660254)]
        public void SegmentIntersection_KeepsOnlyPointsOnBothSegments(
            double ax1, double ay1, double ax2, double ay2, double ar,
            double bx1, double by1, double bx2, double by2, double br,
            double expectedX, double expectedY)
        {
            var result = new SegmentIntersectionCalculator().CalculateIntersection(
                new AcLine(ax1, ay1, ax2, ay2, ar, true), new AcLine(bx1, by1, bx2, by2, br, true));

            // Assert.Single requires exactly one point. For example, the vertical line x = 1 meets
            // the full circle at (1, 1) and (1, -1), and only (1, 1) lies on the +Y half.
            AcAssert.Near(expectedX, expectedY, Assert.Single(result.IntersectionPoints));
        }

        [Theory]
        [InlineData(0, 2, 2, 0, true)]
        [InlineData(2, 2, 3, 5, true)] // touching end points
        [InlineData(1, 1, 3, 3, true)] // collinear overlap
        [InlineData(0, 1, 1, 2, false)] // parallel
        public void Fast2dLineLineIntersection(double x1, double y1, double x2, double y2, bool expected)
        {
            var line = new AcLine(AcPoint.Origin, new AcPoint(2, 2));

            // The reference segment is y = x from 0 to 2. A shared end point and a collinear
            // overlap both count as intersecting. The parallel segment y = x + 1 does not.
            Assert.Equal(expected, new Fast2dLineLineIntersectionCalculator().AreIntersecting(line, new AcLine(new AcPoint(x1, y1), new AcPoint(x2, y2))));
        }

        [Theory]
        [InlineData(4, 3, 4, 0)] // worked example
        [InlineData(-2, 3, 0, 0)]
        [InlineData(12, -3, 10, 0)]
        public void Fast2dPointLineDistance_ClampsToSegment(double x, double y, double expectedX, double expectedY)
        {
            // The point is projected onto the segment from x = 0 to x = 10 and then clamped. The
            // foot x = 4 is kept, the foot x = -2 becomes the start and the foot x = 12 becomes
            // the end.
            var point = new Fast2dPointLineDistanceCalculator().CalculateClosestPointOnLine(new AcPoint(x, y), new AcLine(AcPoint.Origin, new AcPoint(10, 0)));

            AcAssert.Near(expectedX, expectedY, point);
        }

        [Theory]
        [InlineData(1, 3, 1, 1, 2)] // inside the arc's slice: radial projection
        [InlineData(3, -1, 2, 0, 1.4142136)] // outside: nearer end point
        [InlineData(1, -3, 0, -3, 1)] // the line is nearer
        public void PointSegmentDistance_PicksNearestOfArcsAndLines(double x, double y, double expectedX, double expectedY, double expectedDistance)
        {
            // The arc has its centre at (1, 0) and radius 1. For (1, 3) the radial point is (1, 1)
            // at distance 2. For (3, -1) the end (2, 0) at √2 beats the line's (0, -3) at √13. For
            // (1, -3) the line end at distance 1 beats the arc.
            var segments = new List<AcLine> { new AcLine(0, 0, 2, 0, 1, true), new AcLine(new AcPoint(-5, -3), new AcPoint(0, -3)) };

            var result = new PointSegmentDistanceCalculator().CalculateShortestDistance(new AcPoint(x, y), segments);

            Assert.Equal(expectedDistance, result.Distance, 6);
            AcAssert.Near(expectedX, expectedY, result.AtThisPointOnSegment);
        }

        [Theory]
        [InlineData(1, 1, true)]
        [InlineData(3, 3, false)]
        [InlineData(0, 2, true)] // edge through Point1
        [InlineData(2, 2, false)] // edge Point2-Point3
        public void PointInTriangle(double x, double y, bool expected)
        {
            // Boundary points give different results by edge. (0, 2) on the Point1–Point3 edge
            // counts as inside, while (2, 2) on the Point2–Point3 hypotenuse x + y = 4 does not.
            var triangle = new AcTriangle { Point1 = AcPoint.Origin, Point2 = new AcPoint(4, 0), Point3 = new AcPoint(0, 4) };

            Assert.Equal(expected, new PointInTriangleCalculator().IsPointInsideTriangle(new AcPoint(x, y), triangle));
        }

        [Theory]
        [InlineData(1, 1, true)]
        [InlineData(3, 3, false)] // in the notch of the L
        [InlineData(4, 1, true)] // on an edge
        [InlineData(0, 0, true)] // on a vertex
        public void PointInsidePolygon(double x, double y, bool expected)
        {
            // The L is the 4×4 square with the square (2, 2)–(4, 4) cut out. The rows show that
            // edges and vertices count as inside.
            var lShape = new List<AcPoint> { new(0, 0), new(4, 0), new(4, 2), new(2, 2), new(2, 4), new(0, 4) };

            Assert.Equal(expected, PointInsidePolygonCalculator.IsPointInPolygon(new AcPoint(x, y), lShape));
        }

        [Fact]
        public void PointInsidePolygon_ThrowsBelowThreeVertices()
        {
            // A polygon needs at least three vertices, and fewer is rejected with an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => PointInsidePolygonCalculator.IsPointInPolygon(AcPoint.Origin, new List<AcPoint> { new(0, 0), new(1, 0) }));
        }

        [Fact]
        public void SmallCalculators_WorkedExamples()
        {
            Assert.Equal(5, PythagoreanTheorem.GetHypotenuse(3, 4), 9);
            // GetCathetus takes the hypotenuse first: √(5² − 3²) = 4.
            Assert.Equal(4, PythagoreanTheorem.GetCathetus(5, 3), 9);
            // The expected 0.5 equals 100 / 200, the smaller of the per-axis ratios of the second
            // size to the first.
            Assert.Equal(0.5, new ScaleToFitToContainerCalculator().GetScalesFor(new AcPoint(200, 100), new AcPoint(100, 100)));
        }
    }
}
