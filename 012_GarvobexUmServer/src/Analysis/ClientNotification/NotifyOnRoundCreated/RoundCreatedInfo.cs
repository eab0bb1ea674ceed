/*
 * Carries the identifier of the tunnel whose round was just created.
 */
using System;

namespace Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated
{
    public class RoundCreatedInfo
    {
        public Guid TunnelId { get; set; }
    }
}
