/*
 * Concurrent in-memory map from a tunnel id to a summary and its creation date, keeping the newest
 * summary for each tunnel.
 */
using ValleVex;
using System;
using System.Collections.Concurrent;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public class InMemoryTunnelSummaryCache : ITunnelSummaryCache
    {
        private readonly ConcurrentDictionary<Guid, (TunnelSummary, DateTime)> _dictionary = new ConcurrentDictionary<Guid, (TunnelSummary, DateTime)>();

        public bool Set(Guid tunnelId, DateTime creationDate, TunnelSummary summary)
        {
            // Replaces an entry only when the new date is later. The return value tells whether
            // the stored date now equals the given one: with 10:00 stored, setting 09:00 returns
            // false.
            return _dictionary.AddOrUpdate(tunnelId, (summary, creationDate), (_, tunnelSummary) =>
            {
                return tunnelSummary.Item2 < creationDate ? (summary, creationDate) : tunnelSummary;
            }).Item2 == creationDate;
        }

        public Maybe<TunnelSummary> Get(Guid tunnelId)
        {
            return _dictionary.TryGetValue(tunnelId).Map(s => s.Item1);
        }
    }
}
