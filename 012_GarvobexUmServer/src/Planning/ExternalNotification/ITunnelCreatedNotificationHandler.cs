/*
 * Declares a handler for a tunnel created notification, keyed by tunnel id, that returns a Result
 * of Unit.
 */
namespace Garvobex.Um.Server.Planning.ExternalNotification;

public interface ITunnelCreatedNotificationHandler
{
    Task<Result<Unit>> Handle(Guid tunnelId);
}
