/*
 * Section numbers, as doubles, that have matching drilled holes.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledSections
{
    public class GetDrilledSectionsResult
    {
        public List<double> Sections { get; set; }
    }
}
