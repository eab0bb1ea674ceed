using System;
using System.Collections.Generic;
using ValleVex.AcMath.Calculators3D;

namespace ValleVex.AcMath.Calculators
{
    public class ArcSplitter
    {
        /// <summary>
        /// Splits an arc into points from its start to its end, evenly spaced, so that no chord
        /// between two neighbours strays further than maxDeviationError from the arc.
        /// </summary>
        public PointsAlongLines Split(AcLine arc, double maxDeviationError)
        {
            var radius = Math.Abs(arc.Radius);
            var maxChordAngle = 2 * Math.Acos(Math.Max(-1, 1 - maxDeviationError / radius));
            var nrOfChords = Math.Max(1, (int)Math.Ceiling(arc.Length / radius / maxChordAngle));
            return new PointsAlongLinesCalculator().CalculateWithNrOfPoints(new List<AcLine> { arc }, nrOfChords + 1);
        }
    }
}
