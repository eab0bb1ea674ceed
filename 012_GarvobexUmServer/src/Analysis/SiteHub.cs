/*
 * SignalR hub for site updates. Three methods relay round, profile scan and tunnel summary
 * notifications from the calling connection to all connected clients. GetTunnelProfile streams a
 * tunnel's profile results back to the caller.
 */
using System.Threading;
using System.Threading.Tasks;
using Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelProfile;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis
{
    public class SiteHub : Hub<ISiteHubClient>
    {
        private readonly IGetTunnelProfileHandler _getTunnelProfileHandler;

        public SiteHub(IGetTunnelProfileHandler getTunnelProfileHandler)
        {
            _getTunnelProfileHandler = getTunnelProfileHandler;
        }

        /// <summary>
        /// Clients.All includes the sender, so the calling connection also receives its own
        /// notification.
        /// </summary>
        public async Task RoundCreated(RoundCreatedInfo info)
        {
            await Clients.All.OnRoundCreated(info);
        }

        public async Task ProfileScanCreated(ProfileScanCreatedInfo info)
        {
            await Clients.All.OnProfileScanCreated(info);
        }

        public async Task TunnelSummaryUpdated(TunnelSummaryUpdatedInfo info)
        {
            await Clients.All.OnTunnelSummaryUpdated(info);
        }

        /// <summary>
        /// The whole handler result is awaited before the first item is sent. An Error is thrown as
        /// an Exception inside Fold, which ends the stream before any item goes out. The token,
        /// bound through EnumeratorCancellation, is checked before each yield, so a cancelled
        /// stream stops between items.
        /// </summary>
        public async IAsyncEnumerable<GetTunnelProfileResult> GetTunnelProfile(Guid tunnelId,
            [System.Runtime.CompilerServices.EnumeratorCancellation]
            CancellationToken cancellationToken)
        {
            var result = await _getTunnelProfileHandler.Handle(tunnelId);
            foreach (var profileResult in result.Fold(x => x,
                error =>
                {
                    throw new Exception(error.ToString());
                }))
            {
                cancellationToken.ThrowIfCancellationRequested();
                yield return profileResult;
            }
        }
    }
}
