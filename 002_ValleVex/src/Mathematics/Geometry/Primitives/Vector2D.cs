using System;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Vector2D
    {
        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public double Length() => Math.Sqrt(X * X + Y * Y);

        /// <summary>
        /// Unit vector of the same direction.
        /// </summary>
        public Vector2D Direction()
        {
            var length = Length();
            return new Vector2D(X / length, Y / length);
        }

        public double DotProduct(Vector2D other) => X * other.X + Y * other.Y;

        /// <summary>
        /// Z of the 3-D cross product: positive when other turns counterclockwise from this.
        /// </summary>
        public double CrossProduct(Vector2D other) => X * other.Y - Y * other.X;

        public static Vector2D operator -(Vector2D v) => new Vector2D(-v.X, -v.Y);
    }
}
