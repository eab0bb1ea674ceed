/*
 * Domain event that carries only the id of a deleted tunnel; TunnelDeletedNotificationHandler
 * publishes it.
 */
namespace Garvobex.Um.Server.Planning.Events
{
    using System;

    public class TunnelDeletedEvent : IDomainEvent
    {
        public TunnelDeletedEvent(Guid tunnelId)
        {
            TunnelId = tunnelId;
        }

        public Guid TunnelId { get; }
    }
}
