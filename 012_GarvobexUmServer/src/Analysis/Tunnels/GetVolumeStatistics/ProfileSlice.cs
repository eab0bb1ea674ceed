using System.Collections.Generic;
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics
{
    /// <summary>
    ///     Raw coordinates used for getting volume statistics,
    ///     for example, used when computing overbreak and underbreak volumes.
    /// </summary>
    public class ProfileSlice
    {
        /// <summary>
        /// The planned contour is optional; slices without one add nothing to the planned volume.
        /// </summary>
        public ProfileSlice(
            Maybe<ContourLine>                    plannedContour,
            IEnumerable<Point2D> profile,
            Point2D              scannerPosition)
        {
            Profile         = profile;
            ScannerPosition = scannerPosition;
            PlannedContour  = plannedContour;
        }

        public Maybe<ContourLine> PlannedContour { get; }

        public IEnumerable<Point2D> Profile { get; }

        public Point2D ScannerPosition { get; }
    }
}
