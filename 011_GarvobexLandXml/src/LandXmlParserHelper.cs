/*
 * Extension that turns a split coordinate into a 3D point, using '.' as the decimal separator; it
 * needs at least three entries, reads only the first three, and converts a null entry to 0.
 */
using System;
using System.Globalization;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public static class LandXmlParserHelper
    {
        public static AcPoint ParseLandXmlCoordinate(this string[] coordinate)
        {
            var x = Convert.ToDouble(coordinate[0], FormatProvider);
            var y = Convert.ToDouble(coordinate[1], FormatProvider);
            var z = Convert.ToDouble(coordinate[2], FormatProvider);

            return new AcPoint(x, y, z);
        }
        private static NumberFormatInfo FormatProvider => new NumberFormatInfo { NumberDecimalSeparator = "." };
    }
}
