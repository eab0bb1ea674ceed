/*
 * Immutable domain event carrying the site id, tunnel id and tunnel name.
 * TunnelCreatedNotificationHandler publishes it through MediatR once it has found both the tunnel
 * and its site.
 */
using System;

namespace Garvobex.Um.Server.Planning.Events
{
    public class TunnelCreatedEvent : IDomainEvent
    {
        public Guid SiteId { get; }

        public Guid TunnelId { get; }

        public string TunnelName { get; }
        

        public TunnelCreatedEvent(Guid siteId, Guid tunnelId, string tunnelName)
        {
            SiteId = siteId;
            TunnelId = tunnelId;
            TunnelName = tunnelName;
        }
    }
}
