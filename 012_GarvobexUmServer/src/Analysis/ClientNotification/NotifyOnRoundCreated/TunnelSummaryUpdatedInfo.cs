/*
 * Identifies the tunnel whose summary changed, for the OnTunnelSummaryUpdated client callback.
 */
using System;

namespace Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated
{
    public class TunnelSummaryUpdatedInfo
    {
        public Guid TunnelId { get; set; }
    }
}
