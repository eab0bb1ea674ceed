/*
 * One slice result: a weighted value placed at a geo-system coordinate, produced by
 * MwdSliceFactory from each box that has a value.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class MwdValue
    {
        public MwdValue(GeoSystemCoordinate position, double value)
        {
            Position = position;
            Value = value;
        }

        public GeoSystemCoordinate Position { get; }
        public double Value { get; }
    }
}
