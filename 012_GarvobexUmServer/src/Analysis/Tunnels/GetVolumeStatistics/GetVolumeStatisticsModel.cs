/*
 * Holds the request and result shapes for volume statistics over a section range of one tunnel.
 */
using System;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics
{
    /// <summary>
    ///     Volumes are in cubic meters.
    /// </summary>
    public class GetVolumeStatisticsResult
    {
        public GetVolumeStatisticsResult(
            double actualVolumeInCubicMeters,
            double plannedVolumeInCubicMeters,
            double overbreakInCubicMeters,
            double underbreakInCubicMeters,
            double overbreakPercentage,
            double underbreakPercentage)
        {
            ActualVolumeInCubicMeters = actualVolumeInCubicMeters;
            PlannedVolumeInCubicMeters = plannedVolumeInCubicMeters;
            OverbreakInCubicMeters = overbreakInCubicMeters;
            UnderbreakInCubicMeters = underbreakInCubicMeters;
            OverbreakPercentage = overbreakPercentage;
            UnderbreakPercentage = underbreakPercentage;
        }

        /// <summary>
        /// Sum of profile polygon area times plate width, taken over only the plates where a
        /// profile polygon could be built.
        /// </summary>
        public double ActualVolumeInCubicMeters { get; }

        public double PlannedVolumeInCubicMeters { get; }

        public double OverbreakInCubicMeters { get; }

        public double UnderbreakInCubicMeters { get; }

        /// <summary>
        /// Both percentages are relative to the planned volume, and both are 0 when the planned
        /// volume is exactly zero.
        /// </summary>
        public double OverbreakPercentage { get; }

        public double UnderbreakPercentage { get; }
    }

    public class GetVolumeStatisticsRequest
    {
        /// <summary>
        /// The handler accepts the two sections in either order and rejects either one if it lies
        /// outside the tunnel's inclusive start and end sections.
        /// </summary>
        public GetVolumeStatisticsRequest(Guid tunnelId, SectionNumber startSection, SectionNumber endSection)
        {
            TunnelId = tunnelId;
            StartSection = startSection;
            EndSection = endSection;
        }

        public Guid TunnelId { get; }

        public SectionNumber StartSection { get; }

        public SectionNumber EndSection { get; }
    }
}
