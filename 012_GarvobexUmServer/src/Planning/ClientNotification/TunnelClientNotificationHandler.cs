/*
 * Relays MediatR notifications about tunnel creation and deletion to every client connected to the
 * SignalR SiteHub. Each handler copies the event's fields into a small info object. It then
 * broadcasts that object through the matching typed client method, OnTunnelCreated or
 * OnTunnelDeleted.
 */
namespace Garvobex.Um.Server.Planning.ClientNotification
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Garvobex.Um.Server.Planning.Events;

    using MediatR;

    using Microsoft.AspNetCore.SignalR;

    public class TunnelClientNotificationHandler : INotificationHandler<TunnelCreatedEvent>,
                                                   INotificationHandler<TunnelDeletedEvent>
    {
        private readonly IHubContext<SiteHub, ISiteHubClient> _context;

        public TunnelClientNotificationHandler(IHubContext<SiteHub, ISiteHubClient> context)
        {
            _context = context;
        }

        public async Task Handle(TunnelCreatedEvent @event, CancellationToken cancellationToken)
        {
            var info = new TunnelCreatedInfo
            {
                TunnelId = @event.TunnelId,
                TunnelName = @event.TunnelName,
                SiteId = @event.SiteId,
            };

            // Clients.All reaches every connection regardless of site; the payload's SiteId is the
            // only site information sent.
            await _context.Clients.All.OnTunnelCreated(info);
        }

        public async Task Handle(TunnelDeletedEvent @event, CancellationToken cancellationToken)
        {
            var info = new TunnelDeletedInfo
            {
                TunnelId = @event.TunnelId
            };

            await _context.Clients.All.OnTunnelDeleted(info);
        }
    }

    /// <summary>
    /// Payloads sent to clients use plain settable properties so SignalR can serialize them.
    /// </summary>
    public class TunnelCreatedInfo
    {
        public Guid TunnelId { get; set; }

        public string TunnelName { get; set; }

        public Guid SiteId { get; set; }
    }

    public class TunnelDeletedInfo
    {
        public Guid TunnelId { get; set; }
    }
}
