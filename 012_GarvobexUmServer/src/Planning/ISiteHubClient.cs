/*
 * Declares client callbacks for the tunnel created and tunnel deleted events, each taking its own
 * info object.
 */
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Planning;
public interface ISiteHubClient
{
    Task OnTunnelCreated(ClientNotification.TunnelCreatedInfo info);
    Task OnTunnelDeleted(ClientNotification.TunnelDeletedInfo info);
}
