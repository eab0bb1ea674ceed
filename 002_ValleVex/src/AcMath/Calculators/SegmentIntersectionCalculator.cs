/*
 * Intersects two segments, each of which may be a line or an arc. The pair is dispatched on IsArc
 * to the arc-arc, line-line or line-arc calculator, and the result is returned as a list of
 * points. A line-line crossing adds at most one point.
 */
using System.Collections.Generic;
using ValleVex.AcMath.Calculators3D;

namespace ValleVex.AcMath.Calculators
{
    public class SegmentIntersection
    {
        public SegmentIntersection()
        {
            IntersectionPoints = new List<AcPoint>();
        }

        public List<AcPoint> IntersectionPoints { get; set; }
    }

    public class SegmentIntersectionCalculator
    {
        public SegmentIntersection CalculateIntersection(AcLine lineOrArc1, AcLine lineOrArc2)
        {
            var intersection = new SegmentIntersection();

            if (lineOrArc1.IsArc && lineOrArc2.IsArc)
            {
                var arcArcCalculator = new ArcArcIntersectionCalculator();
                var arcArcIntersection = arcArcCalculator.CalculateIntersection(lineOrArc1, lineOrArc2);
                // The calculator's own list is assigned, not copied element by element, so the
                // result shares that list instance.
                intersection.IntersectionPoints = arcArcIntersection.IntersectionPoints;
            }
            else if (lineOrArc1.IsArc == false && lineOrArc2.IsArc == false)
            {
                var lineLineCalculator = new LineLineIntersectionCalculator();
                var lineLineIntersection = lineLineCalculator.CalculateIntersection(lineOrArc1, lineOrArc2);

                // Line pairs that come within tolerance of crossing add the single
                // IntersectionPoint; otherwise the list stays empty.
                if (lineLineIntersection.AreIntersecting)
                {
                    intersection.IntersectionPoints.Add(lineLineIntersection.IntersectionPoint);
                }
            }
            else
            {
                // NOTE: We always send the argument in the order of line->arc
                var lineArcCalculator = new LineArcIntersectionCalculator();
                // The arc and the line are picked by IsArc so that LineArcIntersectionCalculator
                // always receives them in line, arc order, whichever argument was the arc.
                var arc = lineOrArc1.IsArc ? lineOrArc1 : lineOrArc2;
                var line = lineOrArc1.IsArc ? lineOrArc2 : lineOrArc1;
                var lineArcIntersection = lineArcCalculator.CalculateIntersection(line, arc);
                intersection.IntersectionPoints = lineArcIntersection.IntersectionPoints;
            }

            return intersection;
        }
    }
}
