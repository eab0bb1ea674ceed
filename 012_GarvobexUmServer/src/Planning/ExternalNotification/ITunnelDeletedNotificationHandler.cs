/*
 * Declares a handler for a tunnel deleted notification; it returns a plain Task with no Result.
 */
namespace Garvobex.Um.Server.Planning.ExternalNotification;

public interface ITunnelDeletedNotificationHandler
{
    Task Handle(Guid tunnelId);
}
