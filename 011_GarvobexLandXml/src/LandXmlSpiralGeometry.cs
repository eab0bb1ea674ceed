/*
 * Clothoid spiral segment described by its end points, intersection point, length, and start and
 * end radii. A flatness value is derived from these on first access and cached after that.
 */
using System;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class LandXmlSpiralGeometry : ILandXmlSegmentGeometry
    {
        private readonly Lazy<double> _flatness;

        public enum SpiralType
        {
            Clothoid
        }

        public LandXmlSpiralGeometry(AcPoint start, AcPoint end, AcPoint pointOfIntersection, double length, double radiusStart, double radiusEnd, bool clockwise, SpiralType type, bool hasZComponent, Maybe<double> accumulatedLengthAtStart)
        {
            Start = start;
            End = end;
            PointOfIntersection = pointOfIntersection;
            Length = length;
            RadiusEnd = radiusEnd;
            RadiusStart = radiusStart;
            Clockwise = clockwise;
            Type = type;
            HasZComponent = hasZComponent;
            AccumulatedLengthAtStart = accumulatedLengthAtStart;
            _flatness = new Lazy<double>(CalculateFlatness);
        }

        public AcPoint Start { get; }
        public AcPoint End { get; }
        public AcPoint PointOfIntersection { get; }
        public double Length { get; }
        public double RadiusEnd { get; }
        public double RadiusStart { get; }
        public bool Clockwise { get; }
        public SpiralType Type { get; }
        public bool HasZComponent { get; }
        public Maybe<double> AccumulatedLengthAtStart { get; }

        public double Flatness => _flatness.Value;

        public double GetSmallestRadius()
        {
            // When the two radii are equal, the end radius is returned, because IsEndRadiusLargest
            // tests for strictly greater.
            return IsEndRadiusLargest() ? RadiusStart : RadiusEnd;
        }

        public bool IsEndRadiusLargest()
        {
            return RadiusEnd > RadiusStart;
        }

        /// <summary>
        /// Returns sqrt(L / (1/R - 1/R2)) for the smaller radius R and the larger R2, which is
        /// sqrt(R·L) when R2 is infinite; R 100, R2 infinite and length 25 give 50.
        /// </summary>
        private double CalculateFlatness()
        {
            var smallestRadius = GetSmallestRadius();
            // Equal radii make the denominator 0, so flatness becomes positive infinity; with
            // start INF, end 200 and length 50, the smallest radius is 200 and the result is
            // sqrt(50·200) = 100.
            return Math.Sqrt(Length / (1 / smallestRadius - 1 / Math.Max(RadiusStart, RadiusEnd)));
        }
    }
}
