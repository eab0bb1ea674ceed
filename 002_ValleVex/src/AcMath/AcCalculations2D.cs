/*
 * Static 2D geometry and numeric helpers: point and rectangle tests, angle conversion and
 * normalization, side-of-line tests, reading decimal digits from a double's invariant text, 1/5/10
 * rounding, least-squares polynomial fitting with a Gaussian solver, quadratic roots and triangle
 * measures. Most methods stand alone, but a few build on each other. The radian normalizers
 * convert to degrees and reuse the degree versions, and both left-of-line tests share one
 * cross-product value. The overlap test builds on the corner-in-rectangle test, and
 * CurveFittingPoints builds normal equations that SolveSystemGaussElimination solves. No state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using ValleVex.Logic;

namespace ValleVex.AcMath
{
    public class AcCalculations2D
    {
        /// <summary>
        /// Edges count as inside. Only X1 &lt;= x &lt;= X2 and Y1 &lt;= y &lt;= Y2 are checked, so
        /// X1/Y1 must be the lower bounds.
        /// </summary>
        public static bool IsPointInRectangle(AcPoint point, AcRectangle rectangle)
        {
            return point.X >= rectangle.X1 && point.Y >= rectangle.Y1 && point.X <= rectangle.X2 && point.Y <= rectangle.Y2;
        }

        private static bool IsPointInRectangle(double x, double y, AcRectangle rectangle)
        {
            return IsPointInRectangle(new AcPoint(x, y), rectangle);
        }

        /// <returns>angle in radians</returns>
        public static double ConvertToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double ConvertToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        public static double AdjustAngleToZeroAnd359Degrees(double angleInDegrees)
        {
            // Whole turns are counted by flooring, so negative angles move up. For example, -30
            // gives floor(-0.083) = -1 and -30 + 360 = 330, and 725 gives 2 turns and 5. The
            // result lies in [0, 360).
            var fullDegSizesFit = Convert.ToInt32(Math.Floor(angleInDegrees / 360.0));
            return angleInDegrees - fullDegSizesFit * 360;
        }

        public static double AdjustAngleToMinus179And180Degrees(double angleInDegrees)
        {
            var angle = AdjustAngleToZeroAnd359Degrees(angleInDegrees);
            // Only values above 180 wrap, so the range is (-180, 180]: 190 becomes -170 while 180
            // stays 180.
            if (angle > 180.0)
            {
                angle = angle - 360.0;
            }
            return angle;
        }

        public static double AdjustAngleToZeroAnd359Radians(double angleInRadians)
        {
            // The angle goes through degrees so the degree normalizer's flooring rule applies
            // unchanged.
            var degrees = angleInRadians.ToDegrees();
            return AdjustAngleToZeroAnd359Degrees(degrees).ToRadians();
        }

        /// <returns>angle in radians</returns>
        public static double AdjustAngleToMinus179And180Radians(double angleInRadians)
        {
            var degrees = angleInRadians.ToDegrees();
            return AdjustAngleToMinus179And180Degrees(degrees).ToRadians();
        }

        /// <returns>Distance</returns>
        public static double GetDistance(AcPoint point1, AcPoint point2)
        {
            return (point1 - point2).Length;
        }

        /// <param name="angleInDegrees">
        ///  90     180
        /// 0   Y     -1
        /// |    |
        /// |    |
        /// 0    0 --x
        /// </param>
        /// <returns>
        /// 0      180
        /// I     -1
        /// |    |
        /// |    |
        /// 0    0 --x
        /// </returns>
        public static double MirrorAngleAroundYAxis(double angleInDegrees)
        {
            // After this the angle is in [0, 360), so the first branch is taken only for 0, which
            // gives -180. Otherwise 30 maps to 150 and 270 maps to -90.
            angleInDegrees = AdjustAngleToZeroAnd359Degrees(angleInDegrees);
            if (angleInDegrees <= 0)
            {
                angleInDegrees = -180 - angleInDegrees;
            }
            else
            {
                angleInDegrees = 180 - angleInDegrees;
            }
            return angleInDegrees;
        }

        public static bool IsPointLeftOfLineOrOnLine(AcPoint point, AcLine line)
        {
            return IsPointLeftOfLineValue(point, line) >= 0;
        }

        public static bool IsPointLeftOfLine(AcPoint point, AcLine line)
        {
            return IsPointLeftOfLineValue(point, line) > 0;
        }

        /// <summary>
        /// This is the z component of the cross product of (end - start) and (point - start). It is
        /// positive when the point lies left of the direction from start to end with Y up, zero on
        /// the line or its extension, and negative on the right. For line (0,0)-(1,0) and point
        /// (0,1): 1*1 - 0*0 = 1.
        /// </summary>
        private static double IsPointLeftOfLineValue(AcPoint point, AcLine line)
        {
            return (line.EndPoint.X - line.StartPoint.X) * (point.Y - line.StartPoint.Y) - (point.X - line.StartPoint.X) * (line.EndPoint.Y - line.StartPoint.Y);
        }

        /// <param name="d"> For example 0.1234 </param>
        /// <returns> For example 1234 </returns>
        public static int GetValueOfDecimalsAsInteger(double d)
        {
            // Reads the invariant text so the '.' search is not tied to the current culture. For
            // 0.1234 the digits after the point, "1234", are converted.
            var decimalsAsDouble = d.ToStringInvariant();
            var indexOfDecimalPoint = decimalsAsDouble.IndexOf(".", StringComparison.Ordinal);
            if (indexOfDecimalPoint == -1)
            {
                // No decimals 
                return 0;
            }
            return decimalsAsDouble.Substring(indexOfDecimalPoint + 1).Int();
        }

        /// <param name="d"> For example 0.1234 </param>
        /// <returns> For example 4 </returns>
        public static int GetNrOfDecimals(double d)
        {
            var decimalsAsDouble = d.ToStringInvariant();
            var indexOfDecimalPoint = decimalsAsDouble.IndexOf(".", StringComparison.Ordinal);
            if (indexOfDecimalPoint == -1)
            {
                // No decimals
                return 0;
            }
            // Counts the characters after the point: for "0.1234", length 6 minus index 1 minus 1
            // gives 4.
            return decimalsAsDouble.Length - indexOfDecimalPoint - 1;
        }

        /// <returns> Example GetRoundedValueBasedOn1Or5Or10Values(410) == 500 </returns>
        public static double GetRoundedValueBasedOn1Or5Or10Values(double exactValue, bool mustBeBelowExactValue)
        {
            // Tries powers of ten 1, 10, 100 and so on until one exceeds the value, then picks
            // among that power, its half and its tenth. For 410 the power is 1000, with distances
            // 590, 90 (to 500) and 310 (to 100), so 500 wins. With mustBeBelowExactValue each step
            // also falls back while the current pick is above the value, so 410 gives 100.
            var index = 0;
            var counter = 0;

            // The counter limits the search to powers up to 10^99; values not below that reach the
            // exception. Values below 1 compare against 1, 0.5 and 0.1.
            while (counter < 100)
            {
                counter++;
                var numberToRoundTo = Math.Pow(10, index);
                if (numberToRoundTo > exactValue)
                {
                    var diff = Math.Abs(numberToRoundTo - exactValue);
                    var diffHalf = Math.Abs(numberToRoundTo / 2.0 - exactValue);
                    var diff10 = Math.Abs(numberToRoundTo / 10.0 - exactValue);
                    var roundedValue = numberToRoundTo;
                    if (diffHalf < diff || (mustBeBelowExactValue && roundedValue > exactValue))
                    {
                        diff = diffHalf;
                        roundedValue = (numberToRoundTo / 2.0);
                    }

                    if (diff10 < diff || (mustBeBelowExactValue && roundedValue > exactValue))
                    {
                        roundedValue = (numberToRoundTo / 10.0);
                    }

                    return roundedValue;
                }
                index++;
            }

            throw new ApplicationException("GetRoundedValueBasedOn1Or5Or10Values() failed to find valid value");
        }

        /// <summary>
        /// Fits a polynomial of the given degree by least squares. It returns the input X values
        /// with Y replaced by the polynomial's value.
        /// </summary>
        public static List<AcPoint> CurveFittingPoints(List<AcPoint> points, int degreesInPolynom, List<int> ignorePointsOnIndexes)
        {
            // Works on a new list so the caller's list keeps its entries.
            points = new List<AcPoint>(points);
            // Normal-equation matrix: entry (r, c) is the sum of x^(r+c) over the points not
            // ignored.
            var coefficientMatrix = new AcMatrix(degreesInPolynom + 1, degreesInPolynom + 1);
            for (var powerRow = 0; powerRow <= degreesInPolynom; powerRow++)
            {
                for (var powerColumn = 0; powerColumn <= degreesInPolynom; powerColumn++)
                {
                    var value = 0.0;
                    for (var i = 0; i < points.Count; i++)
                    {
                        if (!ignorePointsOnIndexes.Contains(i))
                        {
                            value += Math.Pow(points[i].X, powerRow + powerColumn);
                        }
                    }
                    coefficientMatrix[powerRow, powerColumn] = value;
                }
            }

            // Right side: entry r is the sum of x^r * y over the same points.
            AcMatrix rightMatrix = new AcMatrix(degreesInPolynom + 1, 1);
            for (var powerRow = 0; powerRow <= degreesInPolynom; powerRow++)
            {
                var value = 0.0;
                for (var i = 0; i < points.Count; i++)
                {
                    if (!ignorePointsOnIndexes.Contains(i))
                    {
                        value = value + Math.Pow(points[i].X, powerRow) * points[i].Y;
                    }
                }
                rightMatrix[powerRow, 0] = value;
            }

            // The solution column holds the coefficients from the constant term upward.
            var solutionMatrix = SolveSystemGaussElimination(coefficientMatrix, rightMatrix);

            // Every point gets its fitted Y at its own X, including points left out of the fit.
            for (var i = 0; i < points.Count; i++)
            {
                var point = points[i];
                point.Y = 0;
                for (var degrees = 0; degrees <= degreesInPolynom; degrees++)
                {
                    point.Y += solutionMatrix[degrees, 0] * Math.Pow(point.X, degrees);
                }
                points[i] = point;
            }
            return points;
        }

        /// <summary>
        /// Solves leftMatrix * x = rightMatrix for a single right-hand column, working on copies so
        /// the inputs stay unchanged. Rows are never swapped, so each diagonal value met during
        /// elimination must be nonzero.
        /// </summary>
        public static AcMatrix SolveSystemGaussElimination(AcMatrix leftMatrix, AcMatrix rightMatrix)
        {
            leftMatrix = leftMatrix.Copy();
            rightMatrix = rightMatrix.Copy();
            var solutionMatrix = new AcMatrix(rightMatrix.NrOfRows, rightMatrix.NrOfColumns);

            // Forward elimination
            for (var diagonal = 0; diagonal < leftMatrix.NrOfRows; diagonal++)
            {
                // Each row is scaled to put 1 on the diagonal, then the entries below are cleared.
                // Afterwards the matrix is upper triangular with a unit diagonal.
                var diagonalValue = leftMatrix[diagonal, diagonal];
                for (var column = diagonal; column < leftMatrix.NrOfColumns; column++)
                {
                    leftMatrix[diagonal, column] = leftMatrix[diagonal, column] / diagonalValue;
                }
                rightMatrix[diagonal, 0] = rightMatrix[diagonal, 0] / diagonalValue;
                for (var row = diagonal + 1; row < leftMatrix.NrOfRows; row++)
                {
                    var multiplier = leftMatrix[row, diagonal];
                    for (var column = diagonal; column < leftMatrix.NrOfColumns; column++)
                    {
                        leftMatrix[row, column] = leftMatrix[row, column] - leftMatrix[diagonal, column] * multiplier;
                    }
                    rightMatrix[row, 0] = rightMatrix[row, 0] - rightMatrix[diagonal, 0] * multiplier;
                }
            }

            // Back substitution
            for (var rowIndex = solutionMatrix.NrOfRows - 1; rowIndex >= 0; rowIndex--)
            {
                // With a unit diagonal, each unknown is its right-side value minus the already
                // solved unknowns to its right times their coefficients.
                var sum = rightMatrix[rowIndex, 0];
                for (var columnIndex = rowIndex + 1; columnIndex < leftMatrix.NrOfColumns; columnIndex++)
                {
                    sum = sum - leftMatrix[rowIndex, columnIndex] * solutionMatrix[columnIndex, 0];
                }
                solutionMatrix[rowIndex, 0] = sum;
            }
            return solutionMatrix;
        }

        /// <summary>
        /// Rectangles overlap when a corner of one lies in the other, or when they cross with no
        /// corner inside because one is taller and the other wider. Touching edges count as
        /// overlap.
        /// </summary>
        public static bool CheckIfRectanglesAreOverlapping(AcRectangle rectangle1, AcRectangle rectangle2)
        {
            // Called before the comparisons below, which treat X1/Y1 as the lower and X2/Y2 as the
            // upper bounds.
            rectangle1.SwapPointsIfNecessary();
            rectangle2.SwapPointsIfNecessary();
            if (CheckIfRectangleIsInsideRectangle(rectangle1, rectangle2) || CheckIfRectangleIsInsideRectangle(rectangle2, rectangle1))
            {
                return true;
            }

            // Cross case: r1 spanning x 2..3, y 0..10 and r2 spanning x 0..5, y 4..6 have no
            // corner inside each other, but the first clause holds.
            return
                (rectangle1.Y1 <= rectangle2.Y1 && rectangle1.Y2 >= rectangle2.Y2 && rectangle1.X1 >= rectangle2.X1 && rectangle1.X2 <= rectangle2.X2) ||
                (rectangle2.Y1 <= rectangle1.Y1 && rectangle2.Y2 >= rectangle1.Y2 && rectangle2.X1 >= rectangle1.X1 && rectangle2.X2 <= rectangle1.X2);
        }

        private static bool CheckIfRectangleIsInsideRectangle(AcRectangle rectangle1, AcRectangle rectangle2)
        {
            return IsPointInRectangle(rectangle1.X1, rectangle1.Y1, rectangle2) ||
                IsPointInRectangle(rectangle1.X2, rectangle1.Y1, rectangle2) ||
                IsPointInRectangle(rectangle1.X1, rectangle1.Y2, rectangle2) ||
                IsPointInRectangle(rectangle1.X2, rectangle1.Y2, rectangle2);
        }

        /// <summary>
        /// Steps from Point1 half the Width and Height toward Point2 on each axis, so either corner
        /// may come first. Point1 (4, 0) and Point2 (0, 2) with Width 4 and Height 2 give (2, 1).
        /// </summary>
        public static AcPoint CalculateCenterPoint(AcRectangle rectangle)
        {
            double newX, newY;

            var p1 = rectangle.Point1;
            var p2 = rectangle.Point2;

            if (p1.X < p2.X)
            {
                newX = p1.X + rectangle.Width / 2.0;
            }
            else
            {
                newX = p1.X - rectangle.Width / 2.0;
            }

            if (p1.Y < p2.Y)
            {
                newY = p1.Y + rectangle.Height / 2.0;
            }
            else
            {
                newY = p1.Y - rectangle.Height / 2.0;
            }

            return new AcPoint(newX, newY);
        }

        /// <summary>
        /// Solve quadratic equation: a x2  +  b x  +  c  =  0
        /// </summary>
        /// <param name="a">Constant parameter a</param>
        /// <param name="b">Constant parameter b</param>
        /// <param name="c">Constant parameter c</param>
        public static QuadraticEquationResult SolveQuadraticEquation(double a, double b, double c)
        {
            var ret = new QuadraticEquationResult();
            // Requires a to be nonzero. This value is the discriminant divided by 4a^2, so it has
            // the same sign. For a=1, b=-3, c=2 it is 2.25 - 2 = 0.25 and left is 1.5, giving
            // roots 2 and 1. A double root needs an exact zero.
            var determinant = b * b / (4 * a * a) - c / a;
            var left = -b / (2 * a);
            if (determinant == 0)
            {
                // Two roots equal
                ret.Status = QuadraticEquationResultStatus.SolvedDoubleRoot;
                ret.Root1 = left;
                ret.Root2 = ret.Root1;
            }
            else if (determinant > 0)
            {
                // Two different real roots
                var sqrtDeterminant = Math.Sqrt(determinant);
                ret.Status = QuadraticEquationResultStatus.Solved;
                // Root1 takes the plus sign, so it is never below Root2. With no real roots, both
                // roots keep their default 0.
                ret.Root1 = left + sqrtDeterminant;
                ret.Root2 = left - sqrtDeterminant;
            }
            else
            {
                // Negative determinant - no real roots
                ret.Status = QuadraticEquationResultStatus.NoRealRoots;
            }
            return ret;
        }

        public static double GetAreaOfTriangle(AcPoint point1, AcPoint point2, AcPoint point3)
        {
            // Uses the shoelace formula; the absolute value makes point order irrelevant. For
            // (0,0), (4,0), (0,3): |12| / 2 = 6.
            return Math.Abs((point1.X * (point2.Y - point3.Y) + point2.X * (point3.Y - point1.Y) + point3.X * (point1.Y - point2.Y)) / 2.0);
        }

        /// <returns>Angle in radians</returns>
        public static double GetTriangleAngle(double closeCathetus, double oppositeCathetus)
        {
            // Gives the angle of the vector (closeCathetus, oppositeCathetus) in [-pi/2, 3pi/2).
            // For example (-1, 1) gives atan(-1) + pi = 3pi/4, and (0, 0) gives -pi/2.
            double angle;
            if (closeCathetus != 0.0)
            {
                angle = Math.Atan(oppositeCathetus / closeCathetus);
            }
            else if (oppositeCathetus > 0.0)
            {
                angle = Math.PI / 2.0;
            }
            else
            {
                angle = -Math.PI / 2.0;
            }
            if (closeCathetus < 0.0)
            {
                angle = angle + Math.PI;
            }
            return angle;
        }

        public static double CalculateTriangleLeg(double hypotenuse, double leg)
        {
            // The absolute value makes argument order irrelevant: (5, 3) and (3, 5) both give 4.
            return Math.Sqrt(Math.Abs(hypotenuse * hypotenuse - leg * leg));
        }
    }
}
