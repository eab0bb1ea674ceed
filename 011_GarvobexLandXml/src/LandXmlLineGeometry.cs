/*
 * Straight segment between two points, carrying its optional starting station.
 */
using System;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class LandXmlLineGeometry : ILandXmlSegmentGeometry
    {
        public LandXmlLineGeometry(AcPoint start, AcPoint end, bool hasZComponent, Maybe<double> accumulatedLengthAtStart)
        {
            Start = start;
            End = end;
            HasZComponent = hasZComponent;
            AccumulatedLengthAtStart = accumulatedLengthAtStart;
            // Length is the plan distance, computed once here with Z ignored, so (0,0,5) to
            // (3,4,9) gives 5 rather than the 3D distance.
            Length = GetLength(start, end);
        }

        private double GetLength(AcPoint start, AcPoint end)
        {
            var deltaX = end.X - start.X;
            var deltaY = end.Y - start.Y;
            return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        public Maybe<double> AccumulatedLengthAtStart { get; }
        public AcPoint Start { get; }
        public AcPoint End { get; }
        public bool HasZComponent { get; }

        public double Length { get; }
    }
}
