/*
 * Immutable pair of minimum and maximum corners, as built by GetBounds.
 */
namespace Garvobex.Um.Server {
    public class GeoSystemBoundingBox {
        public GeoSystemBoundingBox(GeoSystemCoordinate min, GeoSystemCoordinate max) {
            Min = min;
            Max = max;
        }
        public GeoSystemCoordinate Min {get;}
        public GeoSystemCoordinate Max {get;}
    }
}
