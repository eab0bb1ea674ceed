using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// LandXML writes coordinates northing first, so a parsed point has X = northing and
    /// Y = easting. The math system has X = easting and Y = northing; both ways swap X and Y and
    /// keep Z, and "cw"/"ccw" keep their map meaning there.
    /// </summary>
    public static class LandXmlCoordinateSystemExtensions
    {
        public static AcPoint ToMathCoordinateSystem(this AcPoint point)
        {
            return new AcPoint(point.Y, point.X, point.Z);
        }

        public static AcPoint ToLandXmlCoordinateSystem(this AcPoint point) => point.ToMathCoordinateSystem();
    }
}
