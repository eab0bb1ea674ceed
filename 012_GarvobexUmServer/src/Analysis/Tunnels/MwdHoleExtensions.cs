/*
 * Turns a Boomer or Simba MWD hole into an MwdParameterHole for one parameter. Each sample's depth
 * is placed as a geo-system point along the hole and paired with the parameter's value for that
 * sample.
 */
using System.Linq;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class MwdHoleExtensions
    {
        public static MwdParameterHole ToParameterHole(this BoomerMwdHole hole, BoomerMwdParameter parameter)
        {
            return new MwdParameterHole(
                hole.HoleLine,
                hole.HoleLineInGeoSystem,
                BoomerMwdDataSamplesSerializer.Parse(hole.DataSamples).Select(sample =>
                    new MwdSample(GetCoordinateAlongHole(hole, sample.HoleDepthInMillimeter * 0.001),
                        parameter.GetSampleValue(sample))));
        }

        public static MwdParameterHole ToParameterHole(this SimbaMwdHole hole, SimbaMwdParameter parameter)
        {
            return new MwdParameterHole(
                hole.HoleLine,
                hole.HoleLineInGeoSystem,
                hole.Samples.Select(sample =>
                    new MwdSample(GetCoordinateAlongHole(hole, sample.DepthInMeter),
                        parameter.GetSampleValue(sample))));
        }

        /// <summary>
        /// Walks depthInMeter along the unit direction from the hole's start toward its end, e.g.
        /// start (0,0,0), end (0,0,4) and depth 1 give (0,0,1). A depth larger than the hole length
        /// lands beyond the end point.
        /// </summary>
        private static GeoSystemCoordinate GetCoordinateAlongHole(MwdHole hole, double depthInMeter)
        {
            var coordinateInGeoSystemStart = hole.HoleLineInGeoSystem.StartPoint.ToAcPoint();
            var coordinateInGeoSystemEnd = hole.HoleLineInGeoSystem.EndPoint.ToAcPoint();
            var coordinateUnitVector = (coordinateInGeoSystemEnd - coordinateInGeoSystemStart).Normalize();
            var coordinateInMeterSampleCoordinate = coordinateInGeoSystemStart + coordinateUnitVector * depthInMeter;
            return coordinateInMeterSampleCoordinate.ToGeoSystemCoordinate();
        }
    }
}
