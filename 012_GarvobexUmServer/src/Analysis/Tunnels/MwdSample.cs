/*
 * A single measured value at a geo-system coordinate; MwdSliceFactory turns it into a core
 * MwdParameterSample.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class MwdSample
    {
        public MwdSample(GeoSystemCoordinate coordinate, double value)
        {
            Coordinate = coordinate;
            Value = value;
        }

        public GeoSystemCoordinate Coordinate { get; }
        public double Value { get; }
    }
}
