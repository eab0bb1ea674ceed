/*
 * Supplies the MWD slicing settings and the tunnel slicing settings through two getter-only
 * properties.
 */
using Garvobex.Um.Core.Mwd;
using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server.Analysis
{
    public interface ISettingsProvider
    {
        MwdSlicingSetting MwdSlicingSettings { get; }

        TunnelSlicingSettings TunnelSlicingSettings { get; }
    }
}
