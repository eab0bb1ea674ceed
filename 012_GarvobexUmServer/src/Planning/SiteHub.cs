/*
 * A SignalR hub that rebroadcasts tunnel-created and tunnel-deleted notifications from any caller
 * to every connected client, the caller included.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.SignalR;

namespace Garvobex.Um.Server.Planning;

public class SiteHub: Hub<ISiteHubClient>
{
    public async Task TunnelCreated(ClientNotification.TunnelCreatedInfo info)
    {
        await Clients.All.OnTunnelCreated(info);
    }

    public async Task TunnelDeleted(ClientNotification.TunnelDeletedInfo info)
    {
        await Clients.All.OnTunnelDeleted(info);
    }
}
