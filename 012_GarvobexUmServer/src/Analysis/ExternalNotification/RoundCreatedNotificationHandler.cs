/*
 * Resolves a round id to the tunnel that holds it and publishes a RoundCreatedEvent for that
 * tunnel.
 */
using ValleVex;
using Garvobex.Um.Server.Analysis.Events;
using Garvobex.Um.Server.Analysis.Tunnels;
using MediatR;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    public class RoundCreatedNotificationHandler : IRoundCreatedNotificationHandler
    {
        private readonly AnalysisContext _context;
        private readonly IMediator _mediator;

        public RoundCreatedNotificationHandler(AnalysisContext context, IMediator mediator)
        {
            _context = context;
            _mediator = mediator;
        }

        public async Task Handle(Guid roundId)
        {
            // The chain runs two queries: first the tunnel whose Rounds include roundId, then the
            // site whose Tunnels include that tunnel's id. The publish is attached last through
            // OnJustAsync and sends only the tunnel id.
            await _context.Tunnels
                .FirstOrNothingAsync(tunnel => tunnel.Rounds.Any(round => round.Id == roundId))
                .BindAsync(tunnel => _context.Sites
                    .FirstOrNothingAsync(site => site.Tunnels.Any(t => t.Id == tunnel.Id))
                    .MapAsync(site => (tunnelId: tunnel.Id, siteId: site.Id)))
                .OnJustAsync(x => _mediator.Publish(new RoundCreatedEvent(x.tunnelId)));
        }
    }
}
