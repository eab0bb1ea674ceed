using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Tests.Geometry
{
    public class ClippingTests
    {
        private static readonly Rectangle UnitSquare = new Rectangle(new Point2D(0, 0), Size2D.Create(1, 1));

        private static string Show(Maybe<Line2D> line) =>
            line.Fold(l => $"{l.Point1.X + 0:0.###},{l.Point1.Y + 0:0.###} {l.Point2.X + 0:0.###},{l.Point2.Y + 0:0.###}", () => "Nothing");

        [Theory]
        [InlineData(-1, 0.5, 2, 0.5, "0,0.5 1,0.5")]        // crosses left to right: both ends moved
        [InlineData(0.2, 0.2, 0.8, 0.6, "0.2,0.2 0.8,0.6")] // inside: kept as is
        [InlineData(0, 0, 1, 0, "0,0 1,0")]                 // on the border: counts as inside
        [InlineData(-1, 2, 3, 2, "Nothing")]                // both ends above: trivial reject
        [InlineData(-0.5, 0.8, 0.8, 2.5, "Nothing")]        // left and top ends, passes the corner
        [InlineData(0.5, -1, 0.5, 3, "0.5,0 0.5,1")]        // vertical, both ends moved
        [InlineData(-1, -1, 2, 2, "0,0 1,1")]               // diagonal through two corners
        public void CohenSutherlandRules(double x1, double y1, double x2, double y2, string expected)
        {
            Assert.Equal(expected, Show(new Line2D(x1, y1, x2, y2).Clip(UnitSquare)));
        }

        [Theory]
        [InlineData(0.5, 5, 0.5, 6, "0.5,0 0.5,1")] // vertical line
        [InlineData(5, 0, 6, 0, "0,0 1,0")]         // lies on an edge
        [InlineData(-1, -1, 3, 3, "0,0 1,1")]       // through two corners, duplicate hits
        [InlineData(0, 3, 1, 3, "Nothing")]         // misses
        public void InfiniteLineClipCases(double x1, double y1, double x2, double y2, string expected)
        {
            var line = InfiniteLine2D.Create(new Line2D(x1, y1, x2, y2)).ValueOrDefault();

            Assert.Equal(expected, Show(line.Clip(UnitSquare)));
        }

        [Fact]
        public void NoInfiniteLineThroughASinglePoint()
        {
            Assert.Equal(Maybe<InfiniteLine2D>.Nothing, new Line2D(1, 1, 1, 1).ToInfiniteLine2D());
        }

        [Fact]
        public void YAsAFunctionOfX()
        {
            var sloped = InfiniteLine2D.Create(new Line2D(0, 1, 2, 2)).ValueOrDefault();
            var vertical = InfiniteLine2D.Create(new Line2D(1, 0, 1, 2)).ValueOrDefault();

            Assert.Equal(3, sloped.Y().ValueOrDefault()(4), 9);
            Assert.False(vertical.Y().HasValue());
        }
    }
}
