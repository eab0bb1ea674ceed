/*
 * Handles a created round, given only its identifier, asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    public interface IRoundCreatedNotificationHandler
    {
        Task Handle(Guid roundId);
    }
}
