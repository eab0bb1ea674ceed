/*
 * Builds MWD values from holes and the tunnel line, either for one section or for a range running
 * from a start section to an end section.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public interface IMwdSliceFactory
    {
        IEnumerable<MwdValue> CreateSlice(IList<MwdParameterHole> holes, TunnelLine tunnelLine, SectionNumber section);

        IEnumerable<MwdValue> CreateSlices(IList<MwdParameterHole> holes, TunnelLine tunnelLine, SectionNumber startSection, SectionNumber endSection);
    }
}
