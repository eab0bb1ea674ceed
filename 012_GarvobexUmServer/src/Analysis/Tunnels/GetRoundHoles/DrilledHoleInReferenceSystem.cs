/*
 * Immutable drilled hole expressed in the tunnel's reference system: start and end points, drill
 * bit diameter in meters, and hole category.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetRoundHoles
{
    public class DrilledHoleInReferenceSystem
    {
        public DrilledHoleInReferenceSystem(
            ReferenceSystemCoordinate startPoint,
            ReferenceSystemCoordinate endPoint,
            double drillBitDiameterInMeter,
            HoleTypeCategory category)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            DrillBitDiameterInMeter = drillBitDiameterInMeter;
            Category = category;
        }

        public ReferenceSystemCoordinate StartPoint { get; }
        public ReferenceSystemCoordinate EndPoint { get; }
        /// <summary>
        /// The round holes handler fills this from a millimetre value divided by 1000, so 48 mm
        /// becomes 0.048.
        /// </summary>
        public double DrillBitDiameterInMeter { get; }
        public HoleTypeCategory Category { get; }
    }
}
