/*
 * Immutable pairing of a 3D geo coordinate with one sampled parameter value, both set in the
 * constructor.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core.Mwd
{
    public class MwdParameterSample
    {
        public MwdParameterSample(Point3D geoCoordinate, double value)
        {
            GeoCoordinate = geoCoordinate;
            Value = value;
        }

        public Point3D GeoCoordinate { get; }

        public double Value { get; }
    }
}
