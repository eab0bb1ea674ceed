/*
 * One line link between two points, with a radius, a direction flag, its own line number and an
 * optional next line number.
 */
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public class IredesLineLink
    {
        public AcPoint StartPoint { get; set; }

        public AcPoint EndPoint { get; set; }

        public double Radius { get; set; }

        public bool Clockwise { get; set; }

        public int LineNumber { get; set; }

        public Maybe<int> NextLineNumber { get; set; }
    }
}
