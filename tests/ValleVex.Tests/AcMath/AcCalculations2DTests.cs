/*
 * Each test feeds fixed inputs to a static 2D geometry helper and compares the result with a
 * hand-worked value, using nine decimals for doubles.
 */
using System.Collections.Generic;
using ValleVex.AcMath;

namespace ValleVex.Tests.AcMath
{
    public class AcCalculations2DTests
    {
        /// <summary>
        /// x² − 3x + 2 has discriminant 9 − 8 = 1, so the roots are (3 ± 1) / 2 = 2 and 1, larger
        /// first. A zero discriminant gives −1 twice, and a negative one gives NoRealRoots with
        /// both roots 0.
        /// </summary>
        [Theory]
        [InlineData(1, -3, 2, QuadraticEquationResultStatus.Solved, 2, 1)] // worked example
        [InlineData(1, 2, 1, QuadraticEquationResultStatus.SolvedDoubleRoot, -1, -1)]
        [InlineData(1, 0, 1, QuadraticEquationResultStatus.NoRealRoots, 0, 0)]
        public void SolveQuadraticEquation(double a, double b, double c, QuadraticEquationResultStatus status, double root1, double root2)
        {
            var result = AcCalculations2D.SolveQuadraticEquation(a, b, c);

            Assert.Equal(status, result.Status);
            Assert.Equal(root1, result.Root1, 9);
            Assert.Equal(root2, result.Root2, 9);
        }

        /// <summary>
        /// 180 stays 180 in the second range, so its upper bound is inclusive. Mirroring −30 points
        /// the same way as 180 − (−30) = 210, reported as −150. The −180 expected for 720 shows
        /// that the mirrored value is not held to the (−179, 180] range.
        /// </summary>
        [Theory]
        [InlineData(-30, 330, -30, -150)]
        [InlineData(180, 180, 180, 0)]
        [InlineData(720, 0, 0, -180)]
        public void AngleAdjustments(double degrees, double zeroTo359, double minus179To180, double mirrored)
        {
            Assert.Equal(zeroTo359, AcCalculations2D.AdjustAngleToZeroAnd359Degrees(degrees), 9);
            Assert.Equal(minus179To180, AcCalculations2D.AdjustAngleToMinus179And180Degrees(degrees), 9);
            Assert.Equal(mirrored, AcCalculations2D.MirrorAngleAroundYAxis(degrees), 9);
        }

        /// <summary>
        /// Results snap to 1, 5 or 10 times a power of ten. 410 rounds up to 500 or down to 100,
        /// because 400 is not such a step, and 80 rounds up to 100.
        /// </summary>
        [Theory]
        [InlineData(410, false, 500)] // worked example
        [InlineData(410, true, 100)]
        [InlineData(80, false, 100)]
        public void GetRoundedValueBasedOn1Or5Or10Values(double value, bool mustBeBelow, double expected)
        {
            Assert.Equal(expected, AcCalculations2D.GetRoundedValueBasedOn1Or5Or10Values(value, mustBeBelow), 9);
        }

        [Theory]
        [InlineData(4, 0, 6, 10, 0, 4, 10, 6, true)] // cross overlap, no corner inside the other
        [InlineData(6, 10, 4, 0, 10, 6, 0, 4, true)] // same with swapped corners
        [InlineData(0, 0, 5, 5, 1, 1, 2, 2, true)] // one inside the other
        [InlineData(0, 0, 1, 1, 2, 2, 3, 3, false)]
        public void CheckIfRectanglesAreOverlapping(double ax1, double ay1, double ax2, double ay2, double bx1, double by1, double bx2, double by2, bool expected)
        {
            var a = new AcRectangle { X1 = ax1, Y1 = ay1, X2 = ax2, Y2 = ay2 };
            var b = new AcRectangle { X1 = bx1, Y1 = by1, X2 = bx2, Y2 = by2 };

            Assert.Equal(expected, AcCalculations2D.CheckIfRectanglesAreOverlapping(a, b));
        }

        [Fact]
        public void RectangleWithSwappedCorners()
        {
            // The centre (2, 3) still comes out right with reversed corners, but the containment
            // check is expected to report that same point as outside.
            var rectangle = new AcRectangle { X1 = 4, Y1 = 6, X2 = 0, Y2 = 0 };

            AcAssert.Near(2, 3, AcCalculations2D.CalculateCenterPoint(rectangle));
            Assert.False(AcCalculations2D.IsPointInRectangle(new AcPoint(2, 3), rectangle));
        }

        [Fact]
        public void CurveFittingPoints_FitsAroundAnIgnoredOutlier()
        {
            // Index 2 holds the outlier, which is the index passed as skipped.
            var points = new List<AcPoint> { new(0, 1), new(1, 2), new(2, 100), new(3, 10), new(4, 17) };

            var fitted = AcCalculations2D.CurveFittingPoints(points, 2, new List<int> { 2 });

            // y = x^2 + 1 through the other four points
            Assert.Equal(new[] { 1.0, 2, 5, 10, 17 }, fitted.ConvertAll(p => System.Math.Round(p.Y, 6)));
            // The fit leaves the input list unchanged, so the skipped point keeps its 100.
            Assert.Equal(100, points[2].Y);
        }

        [Theory]
        [InlineData(0.5, 1, true)]
        [InlineData(0.5, -1, false)]
        [InlineData(2, 0, false)] // on the line
        public void IsPointLeftOfLine(double x, double y, bool expected)
        {
            // The line runs from the origin along +X, so "left" means positive Y. A point lying on
            // the line does not count as left.
            Assert.Equal(expected, new AcPoint(x, y).IsPointLeftOfLine(new AcLine(AcPoint.Origin, new AcPoint(1, 0))));
        }
    }
}
