/*
 * Result of slicing one section: the filled plate and the holes that influenced it, with the hole
 * list starting empty.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Core.Mwd
{
    public class SlicingCalculationResult
    {
        public Plate Plate { get; set; }
        public List<InfluencingMwdHole> InfluencingHolePositions { get; set; }

        public SlicingCalculationResult()
        {
            InfluencingHolePositions = new List<InfluencingMwdHole>();
        }
    }
}
