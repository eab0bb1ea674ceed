/*
 * Three-component value type used both as a position and as a direction, with vector arithmetic,
 * dot and cross products, and conversions to angles and 2-D points. Distance, rotation and plane
 * or line side tests delegate to AcCalculations3D and AcCalculations2D. Every operator and most
 * methods build a new point; only the property setters and SetX, SetY and SetZ change one.
 */
using System;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.AcMath
{
    /// <summary>
    /// Mutable 3-D point that also serves as a 3-D vector. A value type: copies are independent.
    /// </summary>
    public struct AcPoint : IEquatable<AcPoint>
    {
        /// <summary>
        /// The two-argument form puts the point in the XY plane with Z = 0.
        /// </summary>
        public AcPoint(double x, double y) : this(x, y, 0)
        {
        }

        public AcPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        /// <summary>
        /// Each access builds a fresh point, so changing one returned value never affects later
        /// reads.
        /// </summary>
        public static AcPoint Origin => new AcPoint(0, 0, 0);
        public static AcPoint UnitVectorX => new AcPoint(1, 0, 0);
        public static AcPoint UnitVectorY => new AcPoint(0, 1, 0);
        public static AcPoint UnitVectorZ => new AcPoint(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// Unit vector in the XY plane at that angle from +X; pi / 2 gives about (0, 1, 0), with a
        /// tiny X from rounding in cos.
        /// </summary>
        public static AcPoint CreatePointFromAngle(double angleInRadians)
        {
            return new AcPoint(Math.Cos(angleInRadians), Math.Sin(angleInRadians));
        }

        /// <summary>
        /// A zero-length point divides 0 by 0 and gives NaN in every component.
        /// </summary>
        public AcPoint Normalize()
        {
            return this / Length;
        }

        /// <summary>
        /// A negative length gives a vector pointing the opposite way.
        /// </summary>
        public AcPoint NormalizeToLength(double length)
        {
            return Normalize() * length;
        }

        public double DotProduct(AcPoint other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        public AcPoint CrossProduct(AcPoint other)
        {
            // Right-handed: UnitVectorX crossed with UnitVectorY gives (0*0 - 0*1, 0*0 - 1*0, 1*1
            // - 0*0) = (0, 0, 1).
            return new AcPoint(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        /// <summary>
        /// Sets the coordinate in place and returns the point, so both `p.SetZ(z)` and
        /// `p = p.SetZ(z)` work.
        /// </summary>
        public AcPoint SetX(double x)
        {
            // The change reaches the caller's variable only when called on one; on a copy, such as
            // a value read from a property, only the returned point has it.
            X = x;
            return this;
        }

        public AcPoint SetY(double y)
        {
            Y = y;
            return this;
        }

        public AcPoint SetZ(double z)
        {
            Z = z;
            return this;
        }

        public double DistanceTo(AcPoint other)
        {
            return AcCalculations3D.GetDistance(this, other);
        }

        /// <returns>Angle of (X, Y) from +X, counterclockwise, in radians in (-pi, pi]</returns>
        public double GetAngleInXYplane()
        {
            return Math.Atan2(Y, X);
        }

        public AcPoint Invert()
        {
            return -this;
        }

        /// <summary>
        /// Projects onto the XY plane; the 2-D arc and slice tests work on such points.
        /// </summary>
        public AcPoint StripZ()
        {
            return new AcPoint(X, Y, 0);
        }

        public AcPoint Scale(double factor)
        {
            return this * factor;
        }

        public AcPoint RotateCounterclockwiseAroundZAxis(double angleInRadians)
        {
            return AcCalculations3D.RotatePointAroundZAxis(this, angleInRadians);
        }

        public bool IsPointAbovePlane(AcLine planeNormal)
        {
            return AcCalculations3D.IsPointAbovePlane(this, planeNormal);
        }

        public bool IsPointAboveOrInPlane(AcLine planeNormal)
        {
            return AcCalculations3D.IsPointAboveOrInPlane(this, planeNormal);
        }

        public bool IsPointLeftOfLine(AcLine line)
        {
            return AcCalculations2D.IsPointLeftOfLine(this, line);
        }

        public Point2D ToPoint2D()
        {
            return new Point2D(X, Y);
        }

        public static AcPoint operator +(AcPoint p1, AcPoint p2)
        {
            return new AcPoint(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);
        }

        public static AcPoint operator -(AcPoint p1, AcPoint p2)
        {
            return new AcPoint(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        public static AcPoint operator -(AcPoint p)
        {
            return new AcPoint(-p.X, -p.Y, -p.Z);
        }

        public static AcPoint operator *(double factor, AcPoint p)
        {
            return new AcPoint(factor * p.X, factor * p.Y, factor * p.Z);
        }

        public static AcPoint operator *(AcPoint p, double factor)
        {
            return factor * p;
        }

        public static AcPoint operator /(AcPoint p, double divisor)
        {
            return new AcPoint(p.X / divisor, p.Y / divisor, p.Z / divisor);
        }

        /// <summary>
        /// Exact component equality, no tolerance.
        /// </summary>
        public static bool operator ==(AcPoint p1, AcPoint p2)
        {
            // Uses double ==, so a point with a NaN component is never equal to itself here, while
            // Equals, built on double.Equals, treats NaN as equal to NaN.
            return p1.X == p2.X && p1.Y == p2.Y && p1.Z == p2.Z;
        }

        public static bool operator !=(AcPoint p1, AcPoint p2)
        {
            return !(p1 == p2);
        }

        public bool Equals(AcPoint other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is AcPoint other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Combines the same three components Equals compares, so equal points share a hash
            // code.
            return HashCode.Combine(X, Y, Z);
        }

        public override string ToString()
        {
            // Invariant formatting keeps the decimal separator a dot whatever the current culture.
            return FormattableString.Invariant($"({X}, {Y}, {Z})");
        }
    }
}
