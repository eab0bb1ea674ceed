/*
 * Immutable 3-D point with component-wise addition and scaling, Euclidean distance, and a unit
 * direction found by dividing the difference by that distance.
 */
using System;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Point3D : IEquatable<Point3D>
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        /// <summary>
        /// Adds the coordinates as if both points were vectors, e.g. (1,2,3) and (4,5,6) give
        /// (5,7,9).
        /// </summary>
        public static Point3D Add(Point3D p1, Point3D p2) => new Point3D(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);

        /// <summary>
        /// Square root of the summed squared differences, e.g. (0,0,0) to (1,2,2) gives sqrt(9) =
        /// 3.
        /// </summary>
        public double DistanceTo(Point3D other)
        {
            var dx = other.X - X;
            var dy = other.Y - Y;
            var dz = other.Z - Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Unit vector from this point toward the other.
        /// </summary>
        public Vector3D DirectionTo(Point3D other)
        {
            // For coinciding points the length is 0, and each component becomes 0/0, which is NaN
            // for doubles.
            var length = DistanceTo(other);
            return new Vector3D((other.X - X) / length, (other.Y - Y) / length, (other.Z - Z) / length);
        }

        /// <summary>
        /// Scales all three coordinates, e.g. (1,2,3) * 2 = (2,4,6).
        /// </summary>
        public static Point3D operator *(Point3D p, double factor) => new Point3D(p.X * factor, p.Y * factor, p.Z * factor);

        /// <summary>
        /// Compares the doubles exactly; GetHashCode combines the same three values, so equal
        /// points hash alike.
        /// </summary>
        public bool Equals(Point3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

        public override bool Equals(object obj) => obj is Point3D other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(X, Y, Z);

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
