/*
 * Checks that ArcSplitter replaces a half circle of radius 1 from (0, 0) to (2, 0) with chords
 * that keep both arc ends and whose midpoints sag no more than the allowed deviation inside the
 * circle.
 */
using System;
using System.Linq;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;

namespace ValleVex.Tests.AcMath
{
    public class ArcSplitterTests
    {
        [Theory]
        [InlineData(0.1, 3)]   // a half circle of radius 1 needs 4 chords of 45 degrees
        [InlineData(0.3, 2)]
        public void Split_KeepsEveryChordWithinTheDeviation(double maxDeviation, int minimumChords)
        {
            var arc = new AcLine(0, 0, 2, 0, 1, true);

            var points = new ArcSplitter().Split(arc, maxDeviation).Points;

            AcAssert.Near(0, 0, points.First());
            AcAssert.Near(2, 0, points.Last());
            Assert.True(points.Count - 1 >= minimumChords);
            foreach (var (a, b) in points.Zip(points.Skip(1)))
            {
                var middle = (a + b) / 2;
                // Sagitta of the chord: radius 1 minus the midpoint's distance from the centre (1,
                // 0). For example, a 90-degree chord has its midpoint at distance cos 45° ≈ 0.707,
                // which gives a deviation of 0.293, within 0.3.
                var deviation = 1 - Math.Sqrt(Math.Pow(middle.X - 1, 2) + middle.Y * middle.Y);
                Assert.InRange(deviation, 0, maxDeviation);
            }
        }
    }
}
