/*
 * Converts reference-system coordinates to and from the math library's point types. It also moves
 * points into the geo system by first rotating them and then adding a translation.
 */
using Garvobex.Um.Server;

using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;
using ValleVex.Utils;

namespace Garvobex.Um.Server
{
    public static class ReferenceSystemCoordinateExtensions
    {
        public static GeoSystemCoordinate TransformToGeoSystem(this ReferenceSystemCoordinate pointInReferenceSystem, RotationMatrix rotationMatrix, TranslationVector translationVector)
        {
            // The rotation is applied before the translation. With an identity rotation and
            // translation (10,0,0), the point (1,2,3) becomes (11,2,3).
            var pointInGeoSystem = rotationMatrix * pointInReferenceSystem.ToAcPoint() + new AcPoint(translationVector.X, translationVector.Y, translationVector.Z);
            return new GeoSystemCoordinate(pointInGeoSystem.X, pointInGeoSystem.Y, pointInGeoSystem.Z);
        }

        public static AcPoint ToAcPoint(this ReferenceSystemCoordinate point)
        {
            return new AcPoint(point.X, point.Y, point.Z);
        }
        
        public static ReferenceSystemCoordinate ToReferenceSystemCoordinate(this AcPoint point)
        {
            return new ReferenceSystemCoordinate(point.X, point.Y, point.Z);
        }

        public static Point3D ToPoint3D(this ReferenceSystemCoordinate point)
        {
            return new Point3D(point.X, point.Y, point.Z);
        }
        
        /// <summary>
        /// This only drops Z and applies no transform, so the result lies in the reference system's
        /// own XY plane.
        /// </summary>
        public static Point2D ProjectOnXYPlane(this ReferenceSystemCoordinate point)
        {
            return new Point2D(point.X, point.Y);
        }
    }
}
