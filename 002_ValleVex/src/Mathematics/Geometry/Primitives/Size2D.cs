/*
 * Immutable width and height pair; the constructor is private, so values are made only through
 * Create, which stores them as given.
 */
namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Size2D
    {
        private Size2D(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }

        public double Height { get; }

        public static Size2D Create(double width, double height) => new Size2D(width, height);
    }
}
