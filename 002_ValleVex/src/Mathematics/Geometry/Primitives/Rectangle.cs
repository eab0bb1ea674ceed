namespace ValleVex.Mathematics.Geometry.Primitives
{
    /// <summary>
    /// Axis-aligned rectangle; Location (X, Y) is the minimum corner.
    /// </summary>
    public readonly struct Rectangle
    {
        public Rectangle(Point2D location, Size2D size)
        {
            Location = location;
            Width = size.Width;
            Height = size.Height;
        }

        public Point2D Location { get; }

        public double X => Location.X;

        public double Y => Location.Y;

        public double Width { get; }

        public double Height { get; }
    }
}
