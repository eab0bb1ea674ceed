/*
 * Immutable input for adding a named drill plan to the tunnel with the given id, with its holes as
 * GeoSystemLine values.
 */
namespace Garvobex.Um.Server.Planning.AddDrillPlan
{
    using System;
    using System.Collections.Generic;

    using Garvobex.Um.Core;

    public class AddDrillPlanCommand
    {
        public AddDrillPlanCommand(Guid tunnelId, string name, IEnumerable<GeoSystemLine> holeLines)
        {
            TunnelId = tunnelId;
            Name = name;
            HoleLines = holeLines;
        }

        public Guid TunnelId { get; }

        public string Name { get; }

        public IEnumerable<GeoSystemLine> HoleLines { get; }
    }
}
