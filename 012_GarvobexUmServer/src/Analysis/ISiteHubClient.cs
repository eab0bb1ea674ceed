/*
 * Typed SignalR client contract for the site hub; each method is a client callback receiving one
 * info payload.
 */
using System.Threading.Tasks;
using Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated;

namespace Garvobex.Um.Server.Analysis
{
    public interface ISiteHubClient
    {
        Task OnRoundCreated(RoundCreatedInfo info);
        Task OnProfileScanCreated(ProfileScanCreatedInfo info);
        Task OnTunnelSummaryUpdated(TunnelSummaryUpdatedInfo info);
    }
}
