/*
 * Turns an external tunnel-created notification into a TunnelCreatedEvent. It loads the tunnel and
 * reports TunnelNotFound if the tunnel is absent; otherwise it looks up the site that contains the
 * tunnel and publishes the event through MediatR.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Garvobex.Um.Server.Planning.Events;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Planning.ExternalNotification
{
    public class TunnelCreatedNotificationHandler : ITunnelCreatedNotificationHandler
    {
        private readonly PlanningContext _context;
        private readonly IMediator _mediator;

        public TunnelCreatedNotificationHandler(PlanningContext context, IMediator mediator)
        {
            _context = context;
            _mediator = mediator;
        }

        public async Task<Result<Unit>> Handle(Guid tunnelId)
        {
            var tunnel = await _context.Tunnels.SingleOrDefaultAsync(t => t.Id == tunnelId);
            if (tunnel is null)
            {
                return Result<Unit>.Error(Error.TunnelNotFound);
            }

            // SingleAsync throws when no site, or more than one site, contains the tunnel. Such a
            // tunnel therefore ends in an exception, not an error result.
            var site = await _context.Sites.SingleAsync(s => s.Tunnels.Any(t => t.Id == tunnelId));

            await _mediator.Publish(new TunnelCreatedEvent(site.Id, tunnelId, tunnel.Name));

            return Result<Unit>.Ok(Unit.Value);
        }
    }
}
