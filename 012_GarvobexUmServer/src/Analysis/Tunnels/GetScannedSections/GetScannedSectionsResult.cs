/*
 * Immutable result type that wraps a read-only list of double section values for a
 * GetScannedSections request.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetScannedSections
{
    public class GetScannedSectionsResult
    {
        public GetScannedSectionsResult(IReadOnlyList<double> sections)
        {
            Sections = sections;
        }

        public IReadOnlyList<double> Sections { get; }
    }
}
