using Garvobex.Um.Core;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class HoleTypeExtensions
    {
        /// <summary>
        /// Charged and relief holes of the face count as blast holes, bolts and injection holes
        /// have their own categories, and probe, reference and other support holes count as Others.
        /// Every HoleType has an entry.
        /// </summary>
        private static readonly Dictionary<HoleType, HoleTypeCategory> _categories = new Dictionary<HoleType, HoleTypeCategory>()
        {
            { HoleType.Cut, HoleTypeCategory.Blast },
            { HoleType.Contour, HoleTypeCategory.Blast },
            { HoleType.Bottom, HoleTypeCategory.Blast },
            { HoleType.Easer, HoleTypeCategory.Blast },
            { HoleType.Reaming, HoleTypeCategory.Blast },
            { HoleType.Bolt, HoleTypeCategory.Bolt },
            { HoleType.Injection, HoleTypeCategory.Injection},
            { HoleType.SecondContour, HoleTypeCategory.Blast },
            { HoleType.Help, HoleTypeCategory.Blast },
            { HoleType.Undefined, HoleTypeCategory.Undefined },
            { HoleType.Probe, HoleTypeCategory.Others },
            { HoleType.Grout, HoleTypeCategory.Injection},
            { HoleType.Reference, HoleTypeCategory.Others },
            { HoleType.Others, HoleTypeCategory.Others },
            { HoleType.Casing, HoleTypeCategory.Others },
            { HoleType.Spiling, HoleTypeCategory.Others },
            { HoleType.Cleaning, HoleTypeCategory.Others },
        };

        /// <summary>
        /// A hole type missing from the table throws KeyNotFoundException.
        /// </summary>
        public static HoleTypeCategory GetCategory(this HoleType type) => _categories[type];
    }
}
