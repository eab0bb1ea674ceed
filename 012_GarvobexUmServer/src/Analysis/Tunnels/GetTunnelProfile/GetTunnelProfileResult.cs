/*
 * Response shapes for a tunnel profile, made of scan points that each carry a coordinate and a
 * color; parameterless constructors and setters allow building them by assigning properties.
 */
using ValleVex;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelProfile
{
    public class ScanPoint
    {
        public ScanPoint()
        { }

        public ScanPoint(Coordinate geoCoordinate, Maybe<Color> color)
        {
            GeoCoordinate = geoCoordinate;
            // An absent color becomes null.
            Color = color.Fold(x => x, () => null);
        }

        public Coordinate GeoCoordinate { get; set; }
        public Color Color { get; set; }
    }

    public class GetTunnelProfileResult
    {
        public GetTunnelProfileResult()
        { }

        public GetTunnelProfileResult(IEnumerable<ScanPoint> points)
        {
            Points = points;
        }

        public IEnumerable<ScanPoint> Points { get; set; }
    }
}
