/*
 * Finds the point on segment line nearest to point by projecting onto the segment and clamping the
 * result to its endpoints. A zero-length line gives a numerator of 0, so it returns StartPoint.
 */
namespace ValleVex.AcMath.Calculators
{
    public class Fast2dPointLineDistanceCalculator
    {
        public AcPoint CalculateClosestPointOnLine(AcPoint point, AcLine line)
        {
            AcPoint delta = line.DeltaLine;
            double numerator = (point - line.StartPoint).DotProduct(delta);
            if (numerator <= 0.0) {
              // off the start point
              return line.StartPoint;
            }
            double denominator = delta.DotProduct(delta);
            if (numerator >= denominator) {
              // off the end point
              return line.EndPoint;
            }
            // The ratio numerator / denominator lies strictly between 0 and 1 here, so the result
            // is an interior point.
            return line.StartPoint + numerator / denominator * delta;
        }
    }
}
