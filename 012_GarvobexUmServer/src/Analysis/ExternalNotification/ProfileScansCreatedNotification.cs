/*
 * Request body for the profilescanscreated endpoint: one tunnel id plus the ids of the scans
 * created in it.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    public class ProfileScansCreatedNotification
    {
        public Guid TunnelId { get; set; }
        public IEnumerable<Guid> ScanIds { get; set; }
    }
}
