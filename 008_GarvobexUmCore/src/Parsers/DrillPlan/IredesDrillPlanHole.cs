/*
 * Describes one planned hole: a required id, an optional name, diameter, bit type and hole type,
 * its start and end points, and whether MWD is on.
 */
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public class IredesDrillPlanHole
    {
        public string HoleId { get; set; }

        public Maybe<string> Name { get; set; }

        public Maybe<double> DiameterInMillimeter { get; set; }

        public AcPoint EndPoint { get; set; }

        public AcPoint StartPoint { get; set; }

        public Maybe<BitType> BitTypeId { get; set; }

        public bool ActivateMwd { get; set; }

        public Maybe<HoleType> HoleType { get; set; }
    }
}
