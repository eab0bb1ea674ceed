/*
 * Immutable input for the MWD query: the tunnel id, the section range to slice, and an integer
 * that the handler resolves to an MWD parameter, failing with NoSuchMwdParameterIndex when none
 * matches.
 */
using System;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetMwd
{
    public class GetMwdRequest
    {
        public GetMwdRequest(
            Guid tunnelId,
            SectionNumber startSection,
            SectionNumber endSection,
            int parameterIndex
        ) {
            TunnelId = tunnelId;
            StartSection = startSection;
            EndSection = endSection;
            ParameterIndex = parameterIndex;
        }

        public Guid TunnelId { get; }
        public SectionNumber StartSection { get; }
        public SectionNumber EndSection { get; }
        public int ParameterIndex { get; }
    }
}
