/*
 * Immutable input for creating a tunnel on a site. It holds the tunnel's name and its line as a
 * PlanningTunnelLine. Any initial drill plans come as tuples of name, rig family and hole lines.
 */
namespace Garvobex.Um.Server.Planning.CreateTunnel
{
    using System;
    using System.Collections.Generic;

    using Garvobex.Um.Core;
    using Garvobex.Um.Server.Planning;

    public class CreateTunnelCommand
    {
        public CreateTunnelCommand(Guid siteId, string tunnelName, PlanningTunnelLine tunnelLine, IEnumerable<(string name, RigFamily rigType, IEnumerable<GeoSystemLine> holeLines)> drillPlans)
        {
            TunnelName = tunnelName;
            TunnelLine = tunnelLine;
            DrillPlans = drillPlans;
            SiteId = siteId;
        }

        public Guid SiteId { get; }

        public string TunnelName { get; }

        public PlanningTunnelLine TunnelLine { get; }

        /// <summary>
        /// Tuple element names exist only at compile time; callers read the fields as name, rigType
        /// and holeLines.
        /// </summary>
        public IEnumerable<(string name, RigFamily rigType, IEnumerable<GeoSystemLine> holeLines)> DrillPlans { get; }
    }
}
