/*
 * Turns a stored axis back into an AcPoint with the same X, Y and Z, which reverses the copy made
 * in CoordinateSystem.From.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public static class CoordinateSystemAxisExtensions
    {
        public static AcPoint ToAcPoint(this CoordinateSystemAxis axis)
        {
            return new AcPoint(axis.X, axis.Y, axis.Z);
        }
    }
}
