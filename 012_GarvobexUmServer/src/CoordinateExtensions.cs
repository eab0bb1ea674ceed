/*
 * Converts a Coordinate to a GeoSystemCoordinate, copying X, Y and Z unchanged.
 */
namespace Garvobex.Um.Server
{
    public static class CoordinateExtensions
    {
        public static GeoSystemCoordinate ToGeoCoordinate(this Coordinate c)
        {
            return new GeoSystemCoordinate(c.X, c.Y, c.Z);
        }
    }
}
