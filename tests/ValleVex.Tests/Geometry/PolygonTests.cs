/*
 * Tests SimplePolygon orientation and area, Andrew's monotone chain convex hull and the vertex
 * checks of CounterclockwiseConvexPolygon. The helpers turn flat x, y arrays into point lists and
 * print point lists as strings, so each data row states its points and the expected result.
 */
using ValleVex.Mathematics.Geometry;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Tests.Geometry
{
    public class PolygonTests
    {
        /// <summary>
        /// Pairs consecutive numbers into points: { 0, 0, 1, 0 } becomes (0, 0) and (1, 0).
        /// </summary>
        private static List<Point2D> Points(params double[] xy) =>
            Enumerable.Range(0, xy.Length / 2).Select(i => new Point2D(xy[2 * i], xy[2 * i + 1])).ToList();

        private static string Show(IEnumerable<Point2D> points) => string.Join(" ", points.Select(p => $"{p.X},{p.Y}"));

        [Theory]
        [InlineData(new double[] { 0, 0, 1, 0, 1, 1, 0, 1 }, false, 1)] // counterclockwise unit square from the comment
        [InlineData(new double[] { 0, 0, 0, 1, 1, 1, 1, 0 }, true, 1)]  // clockwise: area stays positive
        [InlineData(new double[] { 0, 0, 4, 0, 0, 3 }, false, 6)]       // triangle
        [InlineData(new double[] { 0, 0, 4, 0 }, false, 0)]             // two points enclose nothing
        public void OrientationAndArea(double[] xy, bool clockwise, double area)
        {
            var polygon = new SimplePolygon(Points(xy));

            // Reversing the unit square's vertex order flips IsClockwise, while the area stays 1.
            // The 4 by 3 right triangle gives 6.
            Assert.Equal(clockwise, polygon.IsClockwise());
            Assert.Equal(area, polygon.CalculateArea(), 9);
        }

        [Fact]
        public void ConvexHullDropsInnerCollinearAndDuplicatePoints()
        {
            // The points include a duplicate (2, 2), midpoints of the edges and the interior point
            // (1, 1). Only the four corners survive, listed counterclockwise from (0, 0).
            var points = Points(2, 2, 0, 0, 1, 0, 2, 0, 1, 1, 0, 2, 2, 2, 0, 1);

            var hull = AndrewsMonotoneChainConvexHullAlgorithm.FindConvexHull(points);

            Assert.Equal("0,0 2,0 2,2 0,2", Show(hull.Vertices));
            Assert.Equal(4, points.CalculateConvexArea(), 9);
        }

        [Theory]
        [InlineData(new double[] { }, "")]
        [InlineData(new double[] { 1, 1, 1, 1 }, "1,1")]
        [InlineData(new double[] { 3, 1, 0, 0 }, "0,0 3,1")]
        [InlineData(new double[] { 2, 2, 0, 0, 1, 1, 3, 3 }, "0,0 3,3")] // collinear: only the ends
        public void ConvexHullDegenerateCases(double[] xy, string expected)
        {
            // The rows cover the degenerate inputs. No points gives an empty hull, duplicates
            // collapse to one point, two points come out ordered by x, and collinear points keep
            // only the two extremes.
            Assert.Equal(expected, Show(AndrewsMonotoneChainConvexHullAlgorithm.FindConvexHull(Points(xy)).Vertices));
        }

        [Theory]
        [InlineData(new double[] { 0, 0, 1, 0, 1, 1, 0, 1 }, null)]
        [InlineData(new double[] { 0, 0, 0, 1, 1, 1, 1, 0 }, "counter clockwise")]
        [InlineData(new double[] { 0, 0, 2, 0, 1, 0.5, 2, 2, 0, 2 }, "convex")]  // notch in the right side
        [InlineData(new double[] { 0, 0, 1, 0, 2, 0, 2, 2 }, null)]               // collinear corner is not a dent
        public void CounterclockwiseConvexPolygonChecksItsVertices(double[] xy, string error)
        {
            // Record.Exception captures the constructor's error, if any, instead of failing. A
            // clockwise order is rejected with "counter clockwise", a notch with "convex", and a
            // straight run through (1, 0) is accepted.
            var exception = Record.Exception(() => new CounterclockwiseConvexPolygon(Points(xy)));

            if (error == null)
            {
                Assert.Null(exception);
            }
            else
            {
                Assert.Contains(error, Assert.IsType<ArgumentException>(exception).Message);
            }
        }
    }
}
