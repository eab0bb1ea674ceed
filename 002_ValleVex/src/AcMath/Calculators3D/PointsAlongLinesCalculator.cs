/*
 * Places evenly spaced points along a chain of segments. The count is derived from the total
 * length and a desired spacing, and the actual spacing is then recomputed so that the first point
 * lands at distance 0 and the last at the full length. PlacePoints walks the segments in order,
 * keeping the running length of segments already passed. The class keeps per-run state in fields,
 * so one instance serves one calculation at a time.
 */
using System.Collections.Generic;
using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class PointsAlongLines
    {
        public PointsAlongLines()
        {
            Points = new List<AcPoint>();
        }

        public List<AcPoint> Points { get; set; }
        public double DistanceBetweenPoints { get; set; }
    }

    public class PointsAlongLinesCalculator
    {
        /// <summary>
        /// These fields hold one run's state. CalculateWithNrOfPoints sets _lines, _nrOfPoints and
        /// _result before ResetCalculation and PlacePoints read them.
        /// </summary>
        private int _pointIndex;
        private double _targetDistance;
        private PointsAlongLines _result;
        private List<AcLine> _lines;
        private int _nrOfPoints;
        /// <summary>
        /// This slack lets the last target, which equals the total length, still match the final
        /// segment despite summation rounding.
        /// </summary>
        private const double CalculationErrorMargin = 0.000001;

        public int CalculateNrOfPoints(List<AcLine> lines, double desiredSpacing)
        {
            var lengthOfLines = AcLineExtensions.SumOfSegmentsLengths(lines);
            return CalculateNrOfPoints(lengthOfLines, desiredSpacing);
        }

        public int CalculateNrOfPoints(double length, double desiredSpacing)
        {
            // A near-zero spacing throws rather than dividing by it.
            if (desiredSpacing.IsWithinEpsilonOf(0))
            {
                throw new InvalidDesiredSpacingException(desiredSpacing);
            }

            // Example: a length of 10 with spacing 3 gives round(3.33) = 3, plus 1, so 4 points,
            // with an actual spacing of 10/3. Math.Round rounds halves to even by default, so a
            // length of 5 with spacing 2 gives round(2.5) = 2 and 3 points.
            return Convert.ToInt32(Math.Round(length/desiredSpacing)) + 1;
        }

        public PointsAlongLines CalculateWithDesiredSpacing(AcLine line, double desiredSpacing)
        {
            var lines = new List<AcLine>();
            lines.Add(line);
            return CalculateWithDesiredSpacing(lines, desiredSpacing);
        }

        public PointsAlongLines CalculateWithDesiredSpacing(List<AcLine> lines, double desiredSpacing)
        {
            var nrOfPoints = CalculateNrOfPoints(lines, desiredSpacing);
            return CalculateWithNrOfPoints(lines, nrOfPoints);
        }

        public PointsAlongLines CalculateWithNrOfPoints(List<AcLine> lines, int nrOfPoints)
        {
            _nrOfPoints = nrOfPoints;
            _lines = lines;
            _result = new PointsAlongLines();

            // The reset must run after _result and _lines are set, because it writes
            // DistanceBetweenPoints into _result.
            ResetCalculation();
            PlacePoints();

            return _result;
        }

        private void PlacePoints()
        {
            var currentLineIndex = 0;
            double lengthSumUpToCurrentLine = 0;

            while (MorePointsHasToBePlaced())
            {
                var currentLine = _lines[currentLineIndex];

                // If the current target falls within this segment, a point is placed on it. The
                // loop then stays on the same segment, since several targets can land on one
                // segment.
                if (lengthSumUpToCurrentLine + currentLine.Length >=
                    _targetDistance - CalculationErrorMargin)
                {
                    // The target is measured from the chain start, so the length of the segments
                    // already passed is subtracted to get the offset into this segment.
                    var distanceFromCurrentPositionToTargetOnLine = (_targetDistance - lengthSumUpToCurrentLine);
                    
                    var newPoint = currentLine.CalculatePointAtDistanceIntoLine(distanceFromCurrentPositionToTargetOnLine);
                    _result.Points.Add(newPoint);

                    CalculateNewTargetDistance();
                }
                else
                {
                    // Otherwise the loop moves to the next segment and adds this one's length to
                    // the running sum.
                    lengthSumUpToCurrentLine += currentLine.Length;
                    currentLineIndex++;
                }
            }
        }

        private bool MorePointsHasToBePlaced()
        {
            // An empty list stops at once and returns no points.
            return _lines.Count != 0 && _result.Points.Count < _nrOfPoints;
        }

        private void ResetCalculation()
        {
            var lengthSumOfLines = AcLineExtensions.SumOfSegmentsLengths(_lines);
            _result.DistanceBetweenPoints = CalculateActualSpacing(lengthSumOfLines, _nrOfPoints);
            _pointIndex = 0;
            _targetDistance = 0;
        }

        private double CalculateActualSpacing(double length, int nrOfPoints)
        {
            // N points leave N−1 gaps, so the spacing is the total length divided by N−1.
            return length/(nrOfPoints - 1);
        }

        private void CalculateNewTargetDistance()
        {
            _pointIndex++;
            // Each target is index × spacing rather than a running sum, so spacing error does not
            // build up from point to point.
            _targetDistance = _pointIndex*_result.DistanceBetweenPoints;
        }
    }
}
