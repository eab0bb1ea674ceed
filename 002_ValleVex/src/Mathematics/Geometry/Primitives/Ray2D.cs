namespace ValleVex.Mathematics.Geometry.Primitives
{
    /// <summary>
    /// A half line from Point along Direction.
    /// </summary>
    public readonly struct Ray2D
    {
        public Ray2D(Point2D point, Vector2D direction)
        {
            Point = point;
            Direction = direction;
        }

        public Point2D Point { get; }

        public Vector2D Direction { get; }

        /// <summary>
        /// As Line2DExtensions.Contains, with the start point as the only end.
        /// </summary>
        public bool Contains(Point2D point)
        {
            if (point == Point)
            {
                return true;
            }

            return Direction.Direction().DotProduct((point - Point).Direction()).IsWithinEpsilonOf(1);
        }
    }
}
