/*
 * Rejects two 2D segments early when their bounding boxes are disjoint, then decides whether they
 * cross using cross products compared against a shared divider, so no division is needed. The X
 * and Y box tests run first because they are cheaper. The cross-product stage reuses the deltas
 * from the box stage, with line2's deltas taken as start minus end. The method returns only a
 * yes/no answer, never the crossing point.
 */
namespace ValleVex.AcMath.Calculators
{
    public class Fast2dLineLineIntersectionCalculator
    {
        public bool AreIntersecting(AcLine line1, AcLine line2)
        {
            // If the bounding boxes of the lines are not intersecting, they are not intersecting.
            double lowestX, highestX, lowestY, highestY;
            var delta1x = line1.EndPoint.X - line1.StartPoint.X;
            var delta2x = line2.StartPoint.X - line2.EndPoint.X;
            // delta1x orders line1's X range; delta2x is start minus end, so a positive value
            // means line2 runs toward smaller X and its EndPoint holds its minimum.
            if (delta1x < 0)
            {
                lowestX = line1.EndPoint.X;
                highestX = line1.StartPoint.X;
            }
            else
            {
                lowestX = line1.StartPoint.X;
                highestX = line1.EndPoint.X;
            }
            // Line2's minimum is compared with line1's maximum and line2's maximum with line1's
            // minimum. Touching ranges still pass because the comparisons are strict.
            if (delta2x > 0)
            {
                if (highestX < line2.EndPoint.X || line2.StartPoint.X < lowestX) return false;
            }
            else
            {
                if (highestX < line2.StartPoint.X || line2.EndPoint.X < lowestX) return false;
            }
            
            var delta1y = line1.EndPoint.Y - line1.StartPoint.Y;
            var delta2y = line2.StartPoint.Y - line2.EndPoint.Y;
            if (delta1y < 0)
            {
                lowestY = line1.EndPoint.Y;
                highestY = line1.StartPoint.Y;
            }
            else
            {
                lowestY = line1.StartPoint.Y;
                highestY = line1.EndPoint.Y;
            }
            if (delta2y > 0)
            {
                if (highestY < line2.EndPoint.Y || line2.StartPoint.Y < lowestY) return false;
            }
            else
            {
                if (highestY < line2.StartPoint.Y || line2.EndPoint.Y < lowestY) return false;
            }
            // At this point, we know that the lines are within each others box

            // Here: Cross products used to determine relative positions of endpoints
            var deltaX = line1.StartPoint.X - line2.StartPoint.X;
            var deltaY = line1.StartPoint.Y - line2.StartPoint.Y;

            // The two params are the crossing positions along each segment, each scaled by
            // paramDivider. Example: (0,0)-(2,2) against (0,2)-(2,0) gives both params -4 and a
            // divider of -8, which is the ratio 0.5 on each segment.
            var segment1Param1 = delta2y * deltaX - delta2x * deltaY;
            var segment1Param2 = delta1x * deltaY - delta1y * deltaX;
            var paramDivider = delta1y * delta2x - delta1x * delta2y;

            // The sign of paramDivider picks which way the [0, divider] range is tested. A zero
            // divider means the segments are parallel. Then only a param of exactly 0 passes,
            // which happens for collinear segments whose boxes overlap.
            if (paramDivider > 0)
            {
				if (segment1Param1 < 0 || segment1Param1 > paramDivider) return false;
            }
            else
            {
				if (segment1Param1 > 0 || segment1Param1 < paramDivider) return false;
            }

            if (paramDivider > 0)
            {
				if (segment1Param2 < 0 || segment1Param2 > paramDivider) return false;
            }
            else
            {
				if (segment1Param2 > 0 || segment1Param2 < paramDivider) return false;
            }

            return true;
        }
    }
}
