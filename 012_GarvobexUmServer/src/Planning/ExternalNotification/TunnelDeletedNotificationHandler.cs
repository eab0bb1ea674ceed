/*
 * Publishes a TunnelDeletedEvent for the given id through MediatR without reading the database, so
 * any id is passed on as received.
 */
using System;
using System.Threading.Tasks;
using MediatR;
using Garvobex.Um.Server.Planning.Events;

namespace Garvobex.Um.Server.Planning.ExternalNotification
{
    public class TunnelDeletedNotificationHandler : ITunnelDeletedNotificationHandler
    {
        private readonly IMediator _mediator;

        public TunnelDeletedNotificationHandler(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task Handle(Guid tunnelId)
        {
            await _mediator.Publish(new TunnelDeletedEvent(tunnelId));
        }
    }
}
