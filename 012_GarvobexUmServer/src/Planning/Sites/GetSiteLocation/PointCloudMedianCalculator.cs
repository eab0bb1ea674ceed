/*
 * Approximates the point that minimizes the summed distance to all given points. It starts from
 * the arithmetic mean, then searches along six axis directions with a step size of 100, halving
 * the step whenever no direction improves. DistanceSum scores each candidate, and the search stops
 * once the step is 0.01 or less.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Planning.Sites.GetSiteLocation
{
    public class PointCloudMedianCalculator
    {
        public static Point3D Calculate(List<Point3D> points)
        {
            // These are unit moves along plus and minus X, Y and Z; scaled by the current step
            // they become the candidate moves.
            List<AcPoint> adjecentPointsInUnitBall = new List<AcPoint>
            {
                new AcPoint(1, 0 ,0),
                new AcPoint(-1, 0 ,0),
                new AcPoint(0, 1 ,0),
                new AcPoint(0, -1 ,0),
                new AcPoint(0, 0 ,1),
                new AcPoint(0, 0 ,-1)
            };

            AcPoint sumPoint = points.Aggregate(
                AcPoint.Origin,
                (sum, c) => sum + c.ToAcPoint()
            );

            // Dividing the coordinate sum by the count gives the mean, which is the search's
            // starting point.
            sumPoint.X /= points.Count;
            sumPoint.Y /= points.Count;
            sumPoint.Z /= points.Count;

            double distanceSum = DistanceSum(sumPoint, points);
            double precision = 100;
            // The step size halves from 100, so the last step tried is 100/2^13, about 0.0122; the
            // next halving gives about 0.0061 and ends the loop.
            while (precision > 0.01)
            {
                var pointFound = false;
                foreach (var p in adjecentPointsInUnitBall)
                {
                    var alternateMedian = p.Scale(precision) + sumPoint;
                    var alternateDistanceSum = DistanceSum(alternateMedian, points);
                    // The first improving move is accepted and the scan restarts at the same step
                    // size, so the step halves only after all six moves fail to improve.
                    if (alternateDistanceSum < distanceSum)
                    {
                        distanceSum = alternateDistanceSum;
                        sumPoint = alternateMedian;
                        pointFound = true;
                        break;
                    }
                }

                if (!pointFound)
                {
                    precision /= 2.0;
                }
            }

            return sumPoint.ToPoint3D();
        }

        private static double DistanceSum(AcPoint from, IEnumerable<Point3D> to)
        {
            return to.Aggregate(0.0,
                (sum, point) => sum + from.DistanceTo(point.ToAcPoint())
            );
        }
    }
}
