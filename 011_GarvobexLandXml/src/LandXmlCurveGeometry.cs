using System;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Circular arc between two points about a center; Length is arc length in plan, Z ignored.
    /// </summary>
    public class LandXmlCurveGeometry : ILandXmlSegmentGeometry
    {
        public Maybe<double> AccumulatedLengthAtStart { get; }
        public bool Clockwise { get; }
        public bool HasZComponent { get; }
        public double Length { get; }
        public double Radius { get; }
        public AcPoint End { get; }
        public AcPoint Start { get; }
        public AcPoint Center { get; }

        public LandXmlCurveGeometry(AcPoint start, AcPoint end, AcPoint center, bool clockwise, bool hasZComponent) : this(start, end, center, clockwise, hasZComponent, Maybe<double>.Nothing)
        {
        }

        public LandXmlCurveGeometry(AcPoint start, AcPoint end, AcPoint center, bool clockwise, bool hasZComponent, Maybe<double> accumulatedLengthAtStart)
        {
            Start = start;
            End = end;
            Center = center;
            Clockwise = clockwise;
            HasZComponent = hasZComponent;
            // Radius is measured from the start point only, so the end is assumed to lie on the
            // same circle.
            Radius = (center - Start).StripZ().Length;
            AccumulatedLengthAtStart = accumulatedLengthAtStart;
            Length = GetLength(start, end, center);
        }

        private double GetLength(AcPoint start, AcPoint end, AcPoint center)
        {
            var vector1 = (start - center).StripZ();
            var vector2 = (end - center).StripZ();
            // Acos gives 0 to pi, the smaller angle between the two radii; when the turn direction
            // sweeps the other way the angle is taken as the larger one. X is northing here, so a
            // positive cross product is a clockwise turn on the map; e.g.
            // radius 10 and a quarter turn give length about 15.71.
            var angle = Math.Acos(vector1.DotProduct(vector2) / (vector1.Length * vector2.Length));
            var cross = vector1.CrossProduct(vector2).Z;
            if (Clockwise ? cross < 0 : cross > 0)
            {
                angle = 2 * Math.PI - angle;
            }

            return Radius * angle;
        }
    }
}
