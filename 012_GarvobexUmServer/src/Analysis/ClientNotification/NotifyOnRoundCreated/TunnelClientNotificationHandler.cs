/*
 * Forwards two in-process MediatR notifications, one for a created round and one for a created
 * profile scan, to every connected client of the site hub. Each Handle copies only the identifiers
 * clients need from the event into a small info object. It then awaits the matching typed call on
 * ISiteHubClient, so clients receive the info types and never the event types.
 */
using System.Threading;
using System.Threading.Tasks;
using Garvobex.Um.Server.Analysis.Events;
using Microsoft.AspNetCore.SignalR;
using MediatR;

namespace Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated
{
    public class TunnelClientNotificationHandler
        : INotificationHandler<RoundCreatedEvent>,
            INotificationHandler<ProfileScanCreatedEvent>
    {
        private readonly IHubContext<SiteHub, ISiteHubClient> _context;

        public TunnelClientNotificationHandler(IHubContext<SiteHub, ISiteHubClient> context)
        {
            _context = context;
        }

        public async Task Handle(RoundCreatedEvent notification, CancellationToken cancellationToken)
        {
            var info = new RoundCreatedInfo {TunnelId = notification.TunnelId};
            // Clients.All sends to every connection, not to a group or to the caller alone.
            await _context.Clients.All.OnRoundCreated(info);
        }

        public async Task Handle(ProfileScanCreatedEvent notification, CancellationToken cancellationToken)
        {
            var info = new ProfileScanCreatedInfo
            {
                TunnelId = notification.TunnelId,
                ScanId = notification.ScanId
            };
            await _context.Clients.All.OnProfileScanCreated(info);
        }
    }
}
