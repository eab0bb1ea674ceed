/*
 * Gives a hole id a sequence position on a numbered boom.
 */
using ValleVex;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public class IredesSequenceLink
    {
        public int BoomNumber { get; set; }

        public int Sequence { get; set; }

        public string HoleId { get; set; }

        public Maybe<double> RollAngle { get; set; }

        /// <summary>
        /// True only when a roll angle is given.
        /// </summary>
        public bool IsManualRotation => RollAngle.Fold(_ => true, () => false);
    }
}
