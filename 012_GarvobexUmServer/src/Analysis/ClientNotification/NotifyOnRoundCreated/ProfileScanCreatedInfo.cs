/*
 * Carries the tunnel and scan identifiers sent to hub clients when a profile scan is created.
 */
using System;

namespace Garvobex.Um.Server.Analysis.ClientNotification.NotifyOnRoundCreated
{
    public class ProfileScanCreatedInfo
    {
        public Guid TunnelId { get; set; }
        public Guid ScanId { get; set; }
    }
}
