/*
 * Turns one batch notification into one ProfileScanCreatedEvent per scan id, and each event
 * carries the shared tunnel id.
 */
using Garvobex.Um.Server.Analysis.Events;
using MediatR;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    public class ProfileScansCreatedNotificationHandler : IProfileScansCreatedNotificationHandler
    {
        private readonly IMediator _mediator;

        public ProfileScansCreatedNotificationHandler(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task Handle(ProfileScansCreatedNotification notification)
        {
            // Publishes are awaited one at a time in ScanIds order, so one scan's handlers finish
            // before the next event goes out; an empty list publishes nothing.
            foreach (var scanId in notification.ScanIds)
            {
                await _mediator.Publish(new ProfileScanCreatedEvent(notification.TunnelId, scanId));
            }
        }
    }
}
