/*
 * Creates MwdSlicingSetting instances: a default, or one built from slice front dimensions, from
 * tunnel slicing settings, or from both together.
 */
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public interface IMwdSlicingSettingFactory
    {
        MwdSlicingSetting CreateDefault();

        MwdSlicingSetting Create(Rectangle sliceFrontDimensions);

        MwdSlicingSetting Create(Rectangle sliceFrontDimensions, TunnelMwdSlicingSettings tunnelSettings);

        MwdSlicingSetting Create(TunnelMwdSlicingSettings tunnelSettings);
    }
}
