/*
 * A plain settings holder with two distance limits around the contour and a plate thickness.
 */
namespace Garvobex.Um.Server.Analysis
{
    public class TunnelSlicingSettings
    {
        public double MaxDistanceInsideContour { get; set; }

        public double MaxDistanceOutSideContour { get; set; }

        public double PlateThickness { get; set; }
    }
}
