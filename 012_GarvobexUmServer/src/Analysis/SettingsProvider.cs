/*
 * Supplies slicing settings for MWD data and for tunnels through ISettingsProvider, using
 * hard-coded values rather than reading any configuration.
 */
using ValleVex.Extensions;
using Garvobex.Um.Core.Mwd;
using Newtonsoft.Json;

namespace Garvobex.Um.Server.Analysis
{
    public class SettingsProvider : ISettingsProvider
    {
        /// <summary>
        /// Each read builds a new object, so a caller that changes the returned settings does not
        /// affect later reads.
        /// </summary>
        public MwdSlicingSetting MwdSlicingSettings => 
            new MwdSlicingSetting
            {
                PlateDistanceLeft = 10.0,
                PlateDistanceRight = 10.0,
                PlateDistanceTop = 10.0,
                PlateDistanceBottom = 5.0,
                PlateThickness = 2.0,
                PreferredBoxSize = 2.0,
                BoxWeightExponent = 1.0,
                MaxInfluenceRadius = 1.0
            };

        public TunnelSlicingSettings TunnelSlicingSettings =>
            new TunnelSlicingSettings{
                MaxDistanceInsideContour = 0.5,
                MaxDistanceOutSideContour = 2.0,
                PlateThickness = 0.5
            };
    }
    
}
