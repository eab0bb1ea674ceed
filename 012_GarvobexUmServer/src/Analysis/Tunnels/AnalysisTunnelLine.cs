/*
 * Wraps a tunnel line so that a pose lookup for a section outside it yields an error result
 * instead of an empty value.
 */
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class AnalysisTunnelLine : TunnelLine
    {
        public AnalysisTunnelLine(SectionNumber startSection, IList<GeoSystemCoordinate> coordinates) : base(startSection,
            coordinates)
        {
        }

        /// <summary>
        /// This method is declared with new, so it applies only when called through this type.
        /// </summary>
        public new Result<TunnelPose> GetPose(SectionNumber sectionNumber)
        {
            return base.GetPose(sectionNumber).Fold(
                Result.Ok,
                () => Result<TunnelPose>.Error(Error.SectionOutOfTunnelBounds));
        }
    }
}
