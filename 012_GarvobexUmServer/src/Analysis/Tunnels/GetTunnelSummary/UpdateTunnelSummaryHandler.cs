/*
 * Handles each round-created event by recomputing the tunnel's summary through the service and
 * storing it in the cache. Every connected client is notified only when the cache accepts it as
 * current. A failed computation is logged and nothing else happens, so the cache keeps its
 * previous entry.
 */
using ValleVex.Extensions;
using Garvobex.Um.Server.Analysis.Events;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public class UpdateTunnelSummaryHandler : INotificationHandler<RoundCreatedEvent>
    {
        private readonly ITunnelSummaryService _tunnelSummaryService;
        private readonly ITunnelSummaryCache _tunnelSummaryCache;
        private readonly ILogger<UpdateTunnelSummaryHandler> _logger;
        private readonly IHubContext<SiteHub, ISiteHubClient> _context;

        public UpdateTunnelSummaryHandler(ITunnelSummaryService tunnelSummaryService, ITunnelSummaryCache tunnelSummaryCache, ILogger<UpdateTunnelSummaryHandler> logger, IHubContext<SiteHub, ISiteHubClient> context)
        {
            _tunnelSummaryService = tunnelSummaryService;
            _tunnelSummaryCache = tunnelSummaryCache;
            _logger = logger;
            _context = context;
        }

        public async Task Handle(RoundCreatedEvent notification, CancellationToken cancellationToken)
        {
            var result = await _tunnelSummaryService.Get(notification.TunnelId);

            result.Fold(
                x =>
                {
                    // Set returns false when the cache already holds a summary with a later
                    // creation date, so clients are not told about an older summary. An equal date
                    // returns true.
                    var updated = _tunnelSummaryCache.Set(notification.TunnelId, x.CreationDate, x.TunnelSummary);

                    if (updated)
                    {
                        _context.Clients.All.OnTunnelSummaryUpdated(new TunnelSummaryUpdatedInfo { TunnelId = notification.TunnelId });
                    }
                },
                error => _logger.LogWarning($"Failed to create tunnel summary for tunnel {notification.TunnelId}. Error: {error}"));
        }
    }


}
