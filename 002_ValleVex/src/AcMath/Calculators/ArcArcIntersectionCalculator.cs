/*
 * ArcArcIntersectionCalculator passes both arcs' full circles to
 * CircleCircleIntersectionCalculator, then filters the resulting points by each arc's slice into
 * an ArcArcIntersection, whose list starts empty and stays empty when nothing survives.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class ArcArcIntersection
    {
        public ArcArcIntersection()
        {
            IntersectionPoints = new List<AcPoint>();
        }

        public List<AcPoint> IntersectionPoints { get; set; }
    }

    public class ArcArcIntersectionCalculator
    {
        /// <summary>
        /// The arcs are intersected as full circles, and only points inside both arcs' slices are
        /// kept.
        /// </summary>
        public ArcArcIntersection CalculateIntersection(AcLine arc1, AcLine arc2)
        {
            var intersection = new ArcArcIntersection();

            // A zero-length chord would make the centre calculation normalise a zero vector, so
            // such an arc yields no points.
            if (arc1.DeltaLine.Length.IsWithinEpsilonOf(0) || arc2.DeltaLine.Length.IsWithinEpsilonOf(0))
            {
                return intersection;
            }

            var circleCircleIntersectionCalculator = new CircleCircleIntersectionCalculator();
            var circleCircleIntersection = circleCircleIntersectionCalculator.CalculateIntersection(arc1.CreateCircleFromArc(), arc2.CreateCircleFromArc());

            foreach (var point in circleCircleIntersection.IntersectionPoints)
            {
                // The slice test ignores distance from the centre, which is already settled by the
                // point lying on both circles.
                if (arc1.IsPointSomeWhereInInfiniteSlice(point) && arc2.IsPointSomeWhereInInfiniteSlice(point))
                {
                    intersection.IntersectionPoints.Add(point);
                }
            }

            return intersection;
        }
    }
}
