/*
 * Converts a reference-system line into a geo-system line by transforming both endpoints with the
 * same rotation and translation, or into an AcLine built from its endpoints as AcPoints.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class ReferenceSystemLineExtensions
    {
        public static GeoSystemLine ToGeoSystem(this ReferenceSystemLine line, RotationMatrix rotationMatrix, TranslationVector translationVector)
        {
            // Transforming only the endpoints is enough, because a rotation followed by a
            // translation maps straight lines onto straight lines.
            return new GeoSystemLine(line.StartPoint.TransformToGeoSystem(rotationMatrix, translationVector),
                                     line.EndPoint.TransformToGeoSystem(rotationMatrix, translationVector));
        }

        public static AcLine ToAcLine(this ReferenceSystemLine line)
        {
            return new AcLine(line.StartPoint.ToAcPoint(),
                              line.EndPoint.ToAcPoint());
        }
    }
}
