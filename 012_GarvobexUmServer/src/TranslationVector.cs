/*
 * Holds an immutable x, y, z offset; ZeroVector returns a fresh (0, 0, 0) instance on each access,
 * and ToTranslationVector copies an AcPoint's coordinates.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Server
{
    public class TranslationVector
    {
        public TranslationVector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static TranslationVector ZeroVector => new(0, 0, 0);
    }

    public static class TranslationVectorExtensions
    {
        public static TranslationVector ToTranslationVector(this AcPoint acPoint)
        {
            return new TranslationVector(acPoint.X, acPoint.Y, acPoint.Z);
        }
    }
}
