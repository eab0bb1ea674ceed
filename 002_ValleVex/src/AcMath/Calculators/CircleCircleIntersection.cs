/*
 * Holds intersection points; the list starts empty and its setter can replace it.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class CircleCircleIntersection
    {
        public CircleCircleIntersection()
        {
            IntersectionPoints = new List<AcPoint>();
        }

        public List<AcPoint> IntersectionPoints { get; set; }
    }
}
