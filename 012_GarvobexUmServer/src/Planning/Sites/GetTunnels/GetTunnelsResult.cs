/*
 * Response types for GetTunnelsHandler: GetTunnelsResult holds the TunnelInfo entries, each
 * pairing a tunnel id with its path-style name built from level, area and tunnel name.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning.Sites.GetTunnels
{
    public class GetTunnelsResult
    {
        public GetTunnelsResult(IEnumerable<TunnelInfo> tunnelInfos)
        {
            TunnelInfos = tunnelInfos;
        }

        public IEnumerable<TunnelInfo> TunnelInfos { get; }
    }
    public class TunnelInfo
    {
        public TunnelInfo(Guid id, string name)
        {
            Id = id;
            Name = name;
            
        }
        public Guid Id { get; }

        public string Name { get; }
    }
}
