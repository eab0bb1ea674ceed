/*
 * Maps a point given as PointX, PointY and PointZ doubles and converts it to an AcPoint, throwing
 * ArgumentException if any coordinate is NaN.
 */
using System;
using System.Xml.Serialization;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml")]
    public class Point
    {
        public double PointX { get; set; }

        public double PointY { get; set; }

        public double PointZ { get; set; }
    }

    public static class PointExtensions
    {
        public static AcPoint ToAcPoint(this Point p)
        {
            // Checks run X, Y, Z in turn, so X = 1 and Y = NaN throws at the Y check and no
            // AcPoint is built.
            AssertNotNaN(p.PointX);
            AssertNotNaN(p.PointY);
            AssertNotNaN(p.PointZ);
            return new AcPoint(p.PointX, p.PointY, p.PointZ);
        }

        private static void AssertNotNaN(double x)
        {
            if (double.IsNaN(x))
            {
                throw new ArgumentException("Input string was not in a correct format (NaN).");
            }
        }
    }
}
