/*
 * Point assertions for the geometry tests: X, Y and Z must each match to six decimal places.
 */
using ValleVex.AcMath;

namespace ValleVex.Tests.AcMath
{
    internal static class AcAssert
    {
        public static void Near(double x, double y, AcPoint actual) => Near(new AcPoint(x, y), actual);

        public static void Near(AcPoint expected, AcPoint actual)
        {
            Assert.Equal(expected.X, actual.X, 6);
            Assert.Equal(expected.Y, actual.Y, 6);
            Assert.Equal(expected.Z, actual.Z, 6);
        }
    }
}
