/*
 * A drilled hole in geo-system coordinates that holds its line, its bit diameter in metres and its
 * hole category. Start, end and length are all read through the stored line.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class DrilledHoleInGeoSystem
    {
        public DrilledHoleInGeoSystem(GeoSystemCoordinate startPoint, GeoSystemCoordinate endPoint, double drillBitDiameterInMeter, HoleTypeCategory category)
        {
            Line = new GeoSystemLine(startPoint, endPoint);
            DrillBitDiameterInMeter = drillBitDiameterInMeter;
            Category = category;
        }

        public GeoSystemLine Line { get; }
        public GeoSystemCoordinate StartPoint => Line.StartPoint;

        public GeoSystemCoordinate EndPoint => Line.EndPoint;

        public double DrillBitDiameterInMeter { get; }

        public double Length => Line.Length;

        public HoleTypeCategory Category { get; }
    }
}
