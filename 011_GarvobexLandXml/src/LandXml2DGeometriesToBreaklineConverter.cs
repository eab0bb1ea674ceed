/*
 * Turns one alignment element (line, circular curve or spiral) into a breakline. It samples plan
 * points at a fixed step along the element and gives each a height from a profile.
 * GetPointOnSegment picks the geometry by runtime type. GetHeight reads the profile at the
 * station, which is the element's start station plus the distance into it. The profile is a list
 * of AcLine pieces whose X is station and Y is height, each straight or circular.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.LandXml
{
    public class LandXml2DGeometriesToBreaklineConverter : ILandXml2DGeometriesToBreaklineConverter
    {
        /// <summary>
        /// Positions are distances into the segment; accumulatedLength is the station of its start
        /// and is only added when reading heights.
        /// </summary>
        public Breakline Convert(ILandXmlSegmentGeometry landXmlSegment, List<AcLine> heights, double accumulatedLength, double stepLength)
        {
            var result = new List<AcPoint>();

            // The start is added before the loop, so even a zero-length segment yields two points,
            // both at its start.
            result.Add(GetPointOnSegment(landXmlSegment, heights, 0, accumulatedLength));

            // The loop stops once the next position is no longer below the length by more than the
            // epsilon, so no point lands right beside the end; e.g. length 25 and step 10 give 0,
            // 10, 20, then 25 from the line below.
            for (var currentLength = stepLength; currentLength.IsLessThanOutsideEpsilon(landXmlSegment.Length); currentLength += stepLength)
            {
                result.Add(GetPointOnSegment(landXmlSegment, heights, currentLength, accumulatedLength));
            }

            // The end is added at the exact length, so the last sample matches the segment end
            // even when the length is not a multiple of the step.
            result.Add(GetPointOnSegment(landXmlSegment, heights, landXmlSegment.Length, accumulatedLength));

            return new Breakline(result);
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching overload; any other
        /// ILandXmlSegmentGeometry implementation throws ArgumentException.
        /// </summary>
        private static AcPoint GetPointOnSegment(ILandXmlSegmentGeometry geometry, List<AcLine> heights, double segmentPosition, double accumulatedLength)
        {
            switch (geometry)
            {
                case LandXmlLineGeometry line:
                    return GetPointOnSegment(line, heights, segmentPosition, accumulatedLength);
                case LandXmlCurveGeometry curve:
                    return GetPointOnSegment(curve, heights, segmentPosition, accumulatedLength);
                case LandXmlSpiralGeometry spiral:
                    return GetPointOnSegment(spiral, heights, segmentPosition, accumulatedLength);
                default:
                    throw new ArgumentException("ILandXmlSegmentGeometry type not handled");
            }
        }

        private static AcPoint GetPointOnSegment(LandXmlLineGeometry lineGeometry, List<AcLine> heights, double segmentPosition, double accumulatedLength)
        {
            // Z is stripped from both ends so the point is placed by plan distance along the line,
            // in source coordinates; the height comes only from the profile.
            var localLine = new AcLine(lineGeometry.Start.StripZ(), lineGeometry.End.StripZ());
            var localPoint = localLine.CalculatePointAtDistanceIntoLine(segmentPosition);

            localPoint.SetZ(GetHeight(segmentPosition + accumulatedLength, heights));
            return localPoint;
        }

        private static AcPoint GetPointOnSegment(LandXmlCurveGeometry curveGeometry, List<AcLine> heights, double segmentPosition, double accumulatedLength)
        {
            // Curves and spirals are evaluated in the math coordinate system and converted back,
            // so the result is in the source system. The start turns about the curve's own
            // centre, so an arc over half a circle is followed as well.
            var center = curveGeometry.Center.ToMathCoordinateSystem();
            // Arc length over radius gives the turn in radians, negative when clockwise; e.g.
            // radius 10 and position 15.71 turn about 1.571 radians, a quarter circle.
            var angle = (curveGeometry.Clockwise ? -segmentPosition : segmentPosition) / curveGeometry.Radius;
            var mathPoint = center + AcCalculations3D.RotatePointAroundZAxis(curveGeometry.Start.ToMathCoordinateSystem() - center, angle);
            var height = GetHeight(segmentPosition + accumulatedLength, heights);

            mathPoint.SetZ(height);

            return mathPoint.ToLandXmlCoordinateSystem();
        }

        /// <summary>
        /// The spiral is built in a local plan frame that starts at the origin. It is rotated so
        /// its start-to-end chord points along the real chord, then added to the real start.
        /// </summary>
        private static AcPoint GetPointOnSegment(LandXmlSpiralGeometry spiralGeometry, List<AcLine> heights, double segmentPosition, double accumulatedLength)
        {
            var globalStart = spiralGeometry.Start.ToMathCoordinateSystem();
            var globalEnd = spiralGeometry.End.ToMathCoordinateSystem();

            var localPosition = GetPositionInLocalCoordinates(spiralGeometry, segmentPosition);
            var directionInLocalCoordinates = GetSpiralDirectionInLocalCoordinates(spiralGeometry);
            // The chord from the real start to the real end, in the math system, is the target
            // direction.
            var directionInWorldCoordinates = (globalEnd.ToPoint2D() - globalStart.ToPoint2D()).Direction();
            var globalOffset = GetOffsetInGlobalCoordinates(localPosition, directionInLocalCoordinates, directionInWorldCoordinates);

            // The local frame is plan only, so the height is set here from the profile at the
            // station.
            return new AcPoint(globalStart.X + globalOffset.X, globalStart.Y + globalOffset.Y, GetHeight(segmentPosition + accumulatedLength, heights)).ToLandXmlCoordinateSystem();
        }

        private static Point2D GetPositionInLocalCoordinates(LandXmlSpiralGeometry spiralGeometry, double segmentPosition)
        {
            var localX = GetXFromSpiral(spiralGeometry, segmentPosition);
            var localY = GetYFromSpiral(spiralGeometry, segmentPosition);

            return new Point2D(localX, localY);
        }

        /// <summary>
        /// Rotates the local offset by the angle from the local chord direction to the world chord
        /// direction.
        /// </summary>
        private static Point2D GetOffsetInGlobalCoordinates(Point2D localPosition, Vector2D directionInLocalCoordinates, Vector2D directionInWorldCoordinates)
        {
            var x = GetRotatedX(localPosition, directionInLocalCoordinates, directionInWorldCoordinates);
            var y = GetRotatedY(localPosition, directionInLocalCoordinates, directionInWorldCoordinates);

            return new Point2D(x, y);
        }

        /// <summary>
        /// The local start is the origin, so the chord direction is the direction to the local
        /// point at the full length.
        /// </summary>
        private static Vector2D GetSpiralDirectionInLocalCoordinates(LandXmlSpiralGeometry spiralGeometry)
        {
            var localX = GetXFromSpiral(spiralGeometry, spiralGeometry.Length);
            var localY = GetYFromSpiral(spiralGeometry, spiralGeometry.Length);

            return new Vector2D(localX, localY).Direction();
        }

        /// <summary>
        /// The local X offset from the spiral start comes from four terms of the clothoid series x
        /// = l − l⁵/(40A⁴) + l⁹/(3456A⁸) − l¹³/(599040A¹²). Here flatnessSquared is A² and l is the
        /// position along the clothoid.
        /// </summary>
        private static double GetXFromSpiral(LandXmlSpiralGeometry spiralGeometry, double currentLength)
        {
            var flatness = spiralGeometry.Flatness;
            var smallestRadius = spiralGeometry.GetSmallestRadius();
            var flatnessSquared = Math.Pow(flatness, 2);
            // A²/R is the clothoid length from its zero-curvature point to where the radius is
            // smallestRadius; e.g. flatness 100 and smallest radius 200 give 10000 / 200 = 50.
            var totalAngularFunction = flatnessSquared/smallestRadius;

            // When the radius tightens toward the end, the spiral spans positions T − Length to T
            // and runs forward. E.g. with T = 50 and Length 30 it spans 20 to 50, so currentLength
            // 10 gives the series at 30 minus its value at 20.
            if (!spiralGeometry.IsEndRadiusLargest())
            {
                var lengthFromCenter = totalAngularFunction - spiralGeometry.Length + currentLength;

                var startFromCenter = totalAngularFunction - spiralGeometry.Length;
                var startX = startFromCenter - Math.Pow(startFromCenter, 5)/(40*Math.Pow(flatnessSquared, 2)) + Math.Pow(startFromCenter, 9)/(3456*Math.Pow(flatnessSquared, 4)) - Math.Pow(startFromCenter, 13)/(599040*Math.Pow(flatnessSquared, 6));

                return lengthFromCenter - Math.Pow(lengthFromCenter, 5)/(40*Math.Pow(flatnessSquared, 2)) + Math.Pow(lengthFromCenter, 9)/(3456*Math.Pow(flatnessSquared, 4)) - Math.Pow(lengthFromCenter, 13)/(599040*Math.Pow(flatnessSquared, 6)) - startX;
            }

            // Otherwise the spiral starts at its tightest point and runs back from T. The series
            // is read at T − currentLength and its value at T is subtracted, so the start still
            // maps to X = 0.
            var lengthFromStart = totalAngularFunction - currentLength;
            var lengthFromStartInPoint = totalAngularFunction - Math.Pow(totalAngularFunction, 5)/(40*Math.Pow(flatnessSquared, 2)) + Math.Pow(totalAngularFunction, 9)/(3456*Math.Pow(flatnessSquared, 4)) - Math.Pow(totalAngularFunction, 13)/(599040*Math.Pow(flatnessSquared, 6));

            return lengthFromStart - Math.Pow(lengthFromStart, 5)/(40*Math.Pow(flatnessSquared, 2)) + Math.Pow(lengthFromStart, 9)/(3456*Math.Pow(flatnessSquared, 4)) - Math.Pow(lengthFromStart, 13)/(599040*Math.Pow(flatnessSquared, 6)) - lengthFromStartInPoint;
        }

        /// <summary>
        /// Same scheme for the local Y offset with y = l³/(6A²) − l⁷/(336A⁶) + l¹¹/(42240A¹⁰) −
        /// l¹⁵/(9676800A¹⁴), less its value at the spiral start so Y is 0 there.
        /// </summary>
        private static double GetYFromSpiral(LandXmlSpiralGeometry spiralGeometry, double currentLength)
        {
            var flatness = spiralGeometry.Flatness;
            var smallestRadius = spiralGeometry.GetSmallestRadius();
            var flatnessSquared = Math.Pow(flatness, 2);
            var totalAngularFunction = flatnessSquared/smallestRadius;
            // Flips the side of the offset for clockwise spirals.
            var clockwiseModifier = spiralGeometry.Clockwise ? -1 : 1;

            if (!spiralGeometry.IsEndRadiusLargest())
            {
                var lengthFromCenter = totalAngularFunction - spiralGeometry.Length + currentLength;

                var startFromCenter = totalAngularFunction - spiralGeometry.Length;
                var startY = clockwiseModifier*(Math.Pow(startFromCenter, 3)/(6*flatnessSquared) - Math.Pow(startFromCenter, 7)/(336*Math.Pow(flatnessSquared, 3)) + Math.Pow(startFromCenter, 11)/(42240*Math.Pow(flatnessSquared, 5)) - Math.Pow(startFromCenter, 15)/(9676800*Math.Pow(flatnessSquared, 7)));

                return clockwiseModifier*(Math.Pow(lengthFromCenter, 3)/(6*flatnessSquared) - Math.Pow(lengthFromCenter, 7)/(336*Math.Pow(flatnessSquared, 3)) + Math.Pow(lengthFromCenter, 11)/(42240*Math.Pow(flatnessSquared, 5)) - Math.Pow(lengthFromCenter, 15)/(9676800*Math.Pow(flatnessSquared, 7))) - startY;
            }

            var lengthFromStart = totalAngularFunction - currentLength;
            var lengthFromStartInPoint = clockwiseModifier*(Math.Pow(totalAngularFunction, 3)/(6*flatnessSquared) - Math.Pow(totalAngularFunction, 7)/(336*Math.Pow(flatnessSquared, 3)) + Math.Pow(totalAngularFunction, 11)/(42240*Math.Pow(flatnessSquared, 5)) - Math.Pow(totalAngularFunction, 15)/(9676800*Math.Pow(flatnessSquared, 7)));
            var offsetFromStart = clockwiseModifier*(Math.Pow(lengthFromStart, 3)/(6*flatnessSquared) - Math.Pow(lengthFromStart, 7)/(336*Math.Pow(flatnessSquared, 3)) + Math.Pow(lengthFromStart, 11)/(42240*Math.Pow(flatnessSquared, 5)) - Math.Pow(lengthFromStart, 15)/(9676800*Math.Pow(flatnessSquared, 7)));

            // Running backwards makes the difference negative, so it is negated; for a
            // counter-clockwise spiral Y then grows positive from the start, as in the forward
            // branch.
            return -(offsetFromStart - lengthFromStartInPoint);
        }

        /// <summary>
        /// With unit directions, the first bracket is the cosine and the second the sine of the
        /// angle from local to world, so these two methods form a 2D rotation of position.
        /// </summary>
        private static double GetRotatedX(Point2D position, Vector2D local, Vector2D global)
        {
            return position.X*(local.X*global.X + local.Y*global.Y) - position.Y*(local.X*global.Y - global.X*local.Y);
        }

        private static double GetRotatedY(Point2D position, Vector2D local, Vector2D global)
        {
            return position.X*(local.X*global.Y - global.X*local.Y) + position.Y*(local.X*global.X + local.Y*global.Y);
        }

        /// <summary>
        /// Pieces are checked in list order, and the first whose range holds the station wins; the
        /// range includes its start and excludes its end.
        /// </summary>
        private static double GetHeight(double totalDistance, List<AcLine> heights)
        {
            // No profile gives height 0.
            if (!heights.Any())
            {
                return 0;
            }

            // Stations before the profile start take the first height, held flat.
            if (totalDistance < heights.First().StartPoint.X)
            {
                return heights.First().StartPoint.Y;
            }

            foreach (var heightLine in heights)
            {
                if (totalDistance >= heightLine.StartPoint.X && totalDistance < heightLine.EndPoint.X)
                {
                    if (heightLine.IsArc)
                    {
                        return GetHeight(heightLine, totalDistance);
                    }

                    // Linear interpolation along the piece; e.g. a piece from (100, 5) to (200,
                    // 15) at station 150 gives ratio 0.5 and height 10.
                    var ratio = (totalDistance - heightLine.StartPoint.X) / heightLine.DeltaLine.X;
                    var heightPoint = heightLine.DeltaLine.Scale(ratio);

                    return heightLine.StartPoint.Y + heightPoint.Y;
                }
            }

            // A station that no piece holds, such as one at or past the last end, takes the last
            // piece's end height.
            return heights.Last().EndPoint.Y;
        }

        /// <summary>
        /// Height on a circular piece from (x − h)² + (y − k)² = r², solved for y at the station.
        /// </summary>
        private static double GetHeight(AcLine arc, double length)
        {
            var circleCenter = arc.CalculateSliceCenterPoint();
            var radius = arc.Radius;
            var h = circleCenter.X;
            var k = circleCenter.Y;

            var y = Math.Sqrt(radius * radius - Math.Pow(length - h, 2));

            // A counter-clockwise piece takes the lower half of the circle and a clockwise one the
            // upper half; e.g. centre (100, 0), radius 50 and station 130 give 40 when clockwise
            // and −40 otherwise.
            if (!arc.Clockwise)
            {
                y *= -1;
            }

            return k + y;
        }
    }
}
