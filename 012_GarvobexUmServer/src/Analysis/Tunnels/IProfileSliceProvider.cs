/*
 * Gets a slice of a tunnel's profile at one section with a given width, wrapped in a Result.
 */
using Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public interface IProfileSliceProvider
    {
        Result<ProfileSlice> GetSlice(Tunnel tunnel, SectionNumber section, double sliceWidth);
    }
}
