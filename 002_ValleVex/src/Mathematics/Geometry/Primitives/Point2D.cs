/*
 * Immutable 2-D point with vector arithmetic: subtracting two points gives a Vector2D, adding a
 * vector moves a point, and DistanceTo and DirectionTo both work on the difference vector.
 */
using System;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Point2D : IEquatable<Point2D>
    {
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        /// <summary>
        /// Length of the difference vector, e.g. (0,0) to (3,4) gives (3,4), so the distance is 5.
        /// </summary>
        public double DistanceTo(Point2D other) => (other - this).Length();

        /// <summary>
        /// Unit vector from this point toward the other.
        /// </summary>
        public Vector2D DirectionTo(Point2D other) => (other - this).Direction();

        /// <summary>
        /// Order matters: p1 - p2 points from p2 toward p1, e.g. (5,1) - (2,1) = (3,0).
        /// </summary>
        public static Vector2D operator -(Point2D p1, Point2D p2) => new Vector2D(p1.X - p2.X, p1.Y - p2.Y);

        public static Point2D operator +(Point2D p, Vector2D v) => new Point2D(p.X + v.X, p.Y + v.Y);

        public static bool operator ==(Point2D p1, Point2D p2) => p1.Equals(p2);

        public static bool operator !=(Point2D p1, Point2D p2) => !p1.Equals(p2);

        /// <summary>
        /// Compares the doubles exactly, with no tolerance, so points that differ by rounding are
        /// unequal; == and GetHashCode follow the same rule.
        /// </summary>
        public bool Equals(Point2D other) => X.Equals(other.X) && Y.Equals(other.Y);

        public override bool Equals(object obj) => obj is Point2D other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(X, Y);

        public override string ToString() => $"({X}, {Y})";
    }
}
