/*
 * Converts GeoSystemCoordinate to and from point types of the ValleVex libraries by copying X, Y
 * and Z one to one, and computes the axis-aligned bounds of a coordinate list. Conversions go both
 * ways for AcPoint and Point3D, while Coordinate has only the outbound direction.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server {
    public static class GeoSystemCoordinateExtensions {
        public static Coordinate ToCoordinate(this GeoSystemCoordinate geoCoordinate) {
            return new Coordinate(
                geoCoordinate.X,
                geoCoordinate.Y,
                geoCoordinate.Z
            );
        }

        public static AcPoint ToAcPoint(this GeoSystemCoordinate geoCoordinate) {
            return new AcPoint(
                geoCoordinate.X,
                geoCoordinate.Y,
                geoCoordinate.Z
            );
        }

        public static Point3D ToPoint3D(this GeoSystemCoordinate geoCoordinate) {
            return new Point3D(
                geoCoordinate.X,
                geoCoordinate.Y,
                geoCoordinate.Z
            );
        }

        public static GeoSystemCoordinate ToGeoSystemCoordinate(this Point3D coordinate) {
            return new GeoSystemCoordinate(
                coordinate.X,
                coordinate.Y,
                coordinate.Z
            );
        }

        public static GeoSystemCoordinate ToGeoSystemCoordinate(this AcPoint coordinate) {
            return new GeoSystemCoordinate(
                coordinate.X,
                coordinate.Y,
                coordinate.Z
            );
        }

        /// <summary>
        /// Wrapping in Maybe lets an empty list give Nothing instead of Enumerable.Min throwing on
        /// an empty sequence.
        /// </summary>
        public static Maybe<GeoSystemBoundingBox> GetBounds(this IList<GeoSystemCoordinate> coordinates) {
            if (coordinates.IsEmpty()) {
                return Maybe<GeoSystemBoundingBox>.Nothing;
            }

            // Each axis is reduced separately, so corners need not be input points: (0,5,1) and
            // (3,2,4) give min (0,2,1) and max (3,5,4).
            var min = new GeoSystemCoordinate(
                coordinates.Min(c => c.X),
                coordinates.Min(c => c.Y),
                coordinates.Min(c => c.Z)
            );

            var max = new GeoSystemCoordinate(
                coordinates.Max(c => c.X),
                coordinates.Max(c => c.Y),
                coordinates.Max(c => c.Z)
            );

            return Maybe<GeoSystemBoundingBox>.Just(new GeoSystemBoundingBox(min, max));
        }
    }
}
