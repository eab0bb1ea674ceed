using System;
using ValleVex.AcMath.Calculators3D;

namespace ValleVex.AcMath
{
    /// <summary>
    /// A straight segment from StartPoint to EndPoint, or, when Radius is not 0, the shorter
    /// circular arc (at most half a circle) in the XY plane between them. A clockwise arc has its
    /// centre to the right of StartPoint -> EndPoint, so one running along +X bulges towards +Y.
    /// </summary>
    public struct AcLine
    {
        public AcLine(AcPoint startPoint, AcPoint endPoint) : this(startPoint, endPoint, 0, false)
        {
        }

        public AcLine(AcPoint startPoint, AcPoint endPoint, double radius, bool clockwise)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Radius = radius;
            Clockwise = clockwise;
        }

        public AcLine(double x1, double y1, double x2, double y2, double radius, bool clockwise)
            : this(new AcPoint(x1, y1), new AcPoint(x2, y2), radius, clockwise)
        {
        }

        public AcPoint StartPoint { get; }
        public AcPoint EndPoint { get; }
        public double Radius { get; }
        public bool Clockwise { get; }

        public bool IsArc => Radius != 0;

        public AcPoint DeltaLine => EndPoint - StartPoint;

        /// <summary>
        /// Straight length, or for an arc the length along the arc.
        /// </summary>
        public double Length => IsArc ? AcCalculations3D.GetArcLength(StartPoint, EndPoint, Radius) : DeltaLine.Length;

        public static AcLine FromPoints(AcPoint startPoint, AcPoint endPoint)
        {
            return new AcLine(startPoint, endPoint);
        }

        public static AcLine FromPointAndDeltaLine(AcPoint startPoint, AcPoint deltaLine)
        {
            return new AcLine(startPoint, startPoint + deltaLine);
        }

        /// <summary>
        /// The direction leans lookoutAngle away from +Z, towards lookoutDirection measured in the
        /// XY plane counterclockwise from +X (spherical theta and phi).
        /// </summary>
        public static AcLine FromPointLookoutDirectionAndLength(AcPoint startPoint, double lookoutAngleInRadians, double lookoutDirectionInRadians, double length)
        {
            var direction = SphericalCoordinateCalculator.ConvertSphericalCoordinatesToCartesianCoordinate(lookoutDirectionInRadians, lookoutAngleInRadians);
            return FromPointAndDeltaLine(startPoint, length * direction);
        }

        public AcLine Move(AcPoint offset)
        {
            return new AcLine(StartPoint + offset, EndPoint + offset, Radius, Clockwise);
        }

        public bool IsLineIntersectingPlane(AcLine planeNormal)
        {
            return AcCalculations3D.IsLineIntersectingPlane(this, planeNormal);
        }

        /// <summary>
        /// Centre of the arc's circle, at StartPoint's Z.
        /// </summary>
        public AcPoint CalculateSliceCenterPoint()
        {
            var delta = DeltaLine.StripZ();
            var halfChord = delta.Length / 2;
            // A half circle can come out a hair short of its chord through rounding.
            var centerOffset = Math.Sqrt(Math.Max(0, Radius * Radius - halfChord * halfChord));
            // Unit vector to the right of the travel direction.
            var right = new AcPoint(delta.Y, -delta.X).Normalize();
            var middle = StartPoint + delta / 2;
            return middle + (Clockwise ? centerOffset : -centerOffset) * right;
        }

        public AcCircle CreateCircleFromArc()
        {
            return new AcCircle { Center = CalculateSliceCenterPoint(), Radius = Radius };
        }

        /// <summary>
        /// True when the point lies, in XY, inside the wedge from the arc's centre through
        /// StartPoint and EndPoint, edges included. The distance from the centre does not matter.
        /// </summary>
        public bool IsPointSomeWhereInInfiniteSlice(AcPoint point)
        {
            var center = CalculateSliceCenterPoint();
            var toStart = (StartPoint - center).StripZ().Normalize();
            var toEnd = (EndPoint - center).StripZ().Normalize();
            var toPoint = (point - center).StripZ().Normalize();
            var sweepSign = Clockwise ? -1.0 : 1.0;
            var fromStart = sweepSign * toStart.CrossProduct(toPoint).Z;
            var toEndCross = sweepSign * toPoint.CrossProduct(toEnd).Z;
            return (fromStart >= 0 || fromStart.IsWithinEpsilonOf(0)) && (toEndCross >= 0 || toEndCross.IsWithinEpsilonOf(0));
        }

        /// <summary>
        /// The point at the given distance from StartPoint, along the line or the arc.
        /// </summary>
        public AcPoint CalculatePointAtDistanceIntoLine(double distance)
        {
            var fraction = distance / Length;
            if (!IsArc)
            {
                return StartPoint + fraction * DeltaLine;
            }
            var center = CalculateSliceCenterPoint();
            var angle = (Clockwise ? -distance : distance) / Radius;
            var point = center + AcCalculations3D.RotatePointAroundZAxis(StartPoint - center, angle);
            point.Z = StartPoint.Z + fraction * DeltaLine.Z;
            return point;
        }

        /// <summary>
        /// Distance from StartPoint to the point projected onto the line, or for an arc the length
        /// along the arc to the point's direction from the centre.
        /// </summary>
        public double GetDistanceIntoLineForPoint(AcPoint point)
        {
            if (!IsArc)
            {
                return (point - StartPoint).DotProduct(DeltaLine) / DeltaLine.Length;
            }
            var center = CalculateSliceCenterPoint();
            var toStart = (StartPoint - center).StripZ();
            var toPoint = (point - center).StripZ();
            var angle = Math.Atan2(toStart.CrossProduct(toPoint).Z, toStart.DotProduct(toPoint));
            return (Clockwise ? -angle : angle) * Radius;
        }

        /// <summary>
        /// Unit normal in XY to the left of the travel direction at the point. For an arc this is
        /// the radial direction: away from the centre when clockwise, towards it otherwise.
        /// </summary>
        public AcPoint GetNormalInXYPlaneAtPoint(AcPoint point)
        {
            if (!IsArc)
            {
                return new AcPoint(-DeltaLine.Y, DeltaLine.X).Normalize();
            }
            var fromCenter = (point - CalculateSliceCenterPoint()).StripZ().Normalize();
            return Clockwise ? fromCenter : -fromCenter;
        }
    }
}
