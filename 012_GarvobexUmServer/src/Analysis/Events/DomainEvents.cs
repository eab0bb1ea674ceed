/*
 * Defines two immutable MediatR notifications that are raised through IMediator.Publish. One marks
 * a created profile scan within a tunnel, and the other marks a created round, identified only by
 * its tunnel.
 */
using MediatR;
using System;

namespace Garvobex.Um.Server.Analysis.Events
{
    public class ProfileScanCreatedEvent : IDomainEvent, INotification
    {
        public ProfileScanCreatedEvent(Guid tunnelId, Guid scanId)
        {
            TunnelId = tunnelId;
            ScanId = scanId;
        }

        public Guid TunnelId { get; }
        public Guid ScanId { get; }
    }

    public class RoundCreatedEvent : IDomainEvent, INotification
    {
        public RoundCreatedEvent(Guid tunnelId)
        {
            TunnelId = tunnelId;
        }

        public Guid TunnelId { get; }
    }
}
