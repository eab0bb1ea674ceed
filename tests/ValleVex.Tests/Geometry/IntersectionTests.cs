/*
 * Checks intersections of 2D segments with other segments, rays and infinite lines, and point
 * containment on a segment. Results are turned into "x,y" strings or "Nothing" so each data row
 * reads as one expected outcome.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Tests.Geometry
{
    public class IntersectionTests
    {
        /// <summary>
        /// Adding 0 turns -0 into +0, so a computed negative zero still prints as "0".
        /// </summary>
        private static string Show(Maybe<Point2D> point) =>
            point.Fold(p => $"{p.X + 0:0.###},{p.Y + 0:0.###}", () => "Nothing");

        [Fact]
        public void InfiniteLinesMeetInTheCommentsExample()
        {
            // x = 1 and y = 2 meet at (1, 2).
            var point = new InfiniteLine2D(1, 0, 1).GetIntersectionPoint(new InfiniteLine2D(0, 1, 2));

            Assert.Equal("1,2", Show(point));
        }

        [Theory]
        [InlineData(0, 0, 2, 2, 0, 2, 2, 0, "1,1")]       // crossing
        [InlineData(0, 0, 2, 0, 0, 1, 2, 1, "Nothing")]   // parallel
        [InlineData(0, 0, 1, 1, 3, 0, 2, 1, "Nothing")]   // carriers meet beyond both segments
        [InlineData(0, 0, 2, 0, 2, 0, 2, 5, "2,0")]       // shared endpoint
        [InlineData(0, 0, 2, 0, 1, 0.5, 1, 3, "Nothing")] // T short of the other segment
        public void SegmentSegment(double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy, string expected)
        {
            var line1 = new Line2D(ax, ay, bx, by);
            var line2 = new Line2D(cx, cy, dx, dy);

            Assert.Equal(expected, Show(line1.GetIntersectionPoint(line2)));
            // Intersects must agree with GetIntersectionPoint: true exactly when a point is found.
            Assert.Equal(expected != "Nothing", line1.Intersects(line2));
        }

        [Theory]
        [InlineData(1, 0, "1,1")]          // toward the segment
        [InlineData(-1, 0, "Nothing")]     // away from it
        [InlineData(1, -1, "Nothing")]     // parallel
        public void SegmentRay(double dirX, double dirY, string expected)
        {
            // The segment lies on x + y = 2. The ray from (0, 1) along +X meets it at (1, 1),
            // along -X points away, and along (1, -1) runs parallel.
            var segment = new Line2D(2, 0, 0, 2);
            var ray = new Ray2D(new Point2D(0, 1), new Vector2D(dirX, dirY));

            Assert.Equal(expected, Show(segment.GetIntersectionPoint(ray)));
        }

        [Fact]
        public void SegmentInfiniteLineOnlyWithinTheSegment()
        {
            var line = InfiniteLine2D.Create(new Line2D(0, 1, 1, 1)).ValueOrDefault();

            // The infinite line y = 1 crosses the vertical segment from y = 0 to 3 at (0.5, 1). A
            // segment from y = 2 to 3 lies wholly above it and gets no point.
            Assert.Equal("0.5,1", Show(new Line2D(0.5, 0, 0.5, 3).GetIntersectionPoint(line)));
            Assert.Equal("Nothing", Show(new Line2D(0.5, 2, 0.5, 3).GetIntersectionPoint(line)));
        }

        [Theory]
        [InlineData(0, 0, true)]      // endpoint
        [InlineData(1, 1, true)]      // interior
        [InlineData(3, 3, false)]     // collinear beyond the far end
        [InlineData(-1, -1, false)]   // collinear before the start
        [InlineData(1, 1.1, false)]   // off the line
        public void SegmentContains(double x, double y, bool expected)
        {
            // Containment needs the point both on the carrier y = x and between the end points,
            // with the ends included.
            Assert.Equal(expected, new Line2D(0, 0, 2, 2).Contains(new Point2D(x, y)));
        }
    }
}
