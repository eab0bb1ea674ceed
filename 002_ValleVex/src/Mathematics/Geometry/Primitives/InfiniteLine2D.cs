namespace ValleVex.Mathematics.Geometry.Primitives
{
    /// <summary>
    /// The line A x + B y = C.
    /// </summary>
    public readonly struct InfiniteLine2D
    {
        public InfiniteLine2D(double a, double b, double c)
        {
            A = a;
            B = b;
            C = c;
        }

        public double A { get; }

        public double B { get; }

        public double C { get; }

        /// <summary>
        /// The line through both points of the segment; Nothing when they coincide.
        /// </summary>
        public static Maybe<InfiniteLine2D> Create(Line2D line)
        {
            var p1 = line.Point1;
            var p2 = line.Point2;

            if (p1 == p2)
            {
                return Maybe<InfiniteLine2D>.Nothing;
            }

            var a = p2.Y - p1.Y;
            var b = p1.X - p2.X;

            return Maybe<InfiniteLine2D>.Just(new InfiniteLine2D(a, b, a * p1.X + b * p1.Y));
        }
    }
}
