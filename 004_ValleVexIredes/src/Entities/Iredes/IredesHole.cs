/*
 * Describes one drill hole: its ids, start and end points, hole type, bit diameter and bit type, a
 * measure-while-drilling flag and a drill bit change value.
 */
using ValleVex.AcMath;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesHole
    {
        public string HoleId { get; set; }

        public string HoleName { get; set; }

        public AcPoint StartPoint { get; set; }

        public AcPoint EndPoint { get; set; }

        public HoleType TypeOfHole { get; set; }

        public ushort DrillBitDiameter { get; set; }

        public DrillBitType DrillBitType { get; set; }

        public bool MeasureWhileDrilling { get; set; }

        public double DrillBitChange { get; set; }
    }
}
