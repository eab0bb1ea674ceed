using Garvobex.Um.Core;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class HoleTypeExtensions
    {
        /// <summary>
        /// Temporary bolts count as blast holes, while permanent side and below-floor bolts count
        /// as Others; only RoofBolt maps to Bolt.
        /// </summary>
        private static readonly Dictionary<HoleType, HoleTypeCategory> _categories = new Dictionary<HoleType, HoleTypeCategory>()
        {
            { HoleType.CenterCut, HoleTypeCategory.Blast },
            { HoleType.ContourCharged, HoleTypeCategory.Blast },
            { HoleType.LifterAndFloor, HoleTypeCategory.Blast },
            { HoleType.SideCharged, HoleTypeCategory.Blast },
            { HoleType.Uncharged, HoleTypeCategory.Blast },
            { HoleType.RoofBolt, HoleTypeCategory.Bolt },
            { HoleType.RoofInject, HoleTypeCategory.Injection},
            { HoleType.SideTemporaryBolt, HoleTypeCategory.Blast },
            { HoleType.CenterTemporaryBolt, HoleTypeCategory.Blast },
            { HoleType.BelowFloorTemporaryBolt, HoleTypeCategory.Blast },
            { HoleType.Undefined, HoleTypeCategory.Undefined },
            { HoleType.Explorative, HoleTypeCategory.Others },
            { HoleType.SideInject, HoleTypeCategory.Injection},
            { HoleType.TunnelPath, HoleTypeCategory.Others },
            { HoleType.Miscellaneous, HoleTypeCategory.Others },
            { HoleType.SideBolt, HoleTypeCategory.Others },
            { HoleType.BelowFloorBolt, HoleTypeCategory.Others },
        };

        /// <summary>
        /// A hole type missing from the table throws KeyNotFoundException.
        /// </summary>
        public static HoleTypeCategory GetCategory(this HoleType type) => _categories[type];
    }
}
