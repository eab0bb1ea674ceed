/*
 * A segment whose Length is recomputed on each read by converting both ends to AcPoint and
 * measuring their difference.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Server {
    public class GeoSystemLine {
        public GeoSystemLine(GeoSystemCoordinate startPoint, GeoSystemCoordinate endPoint) {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public GeoSystemCoordinate StartPoint {get;}
        public GeoSystemCoordinate EndPoint {get;}
        public double Length => (EndPoint.ToAcPoint() - StartPoint.ToAcPoint()).Length;
    }
}
