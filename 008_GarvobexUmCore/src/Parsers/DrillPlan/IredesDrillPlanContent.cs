/*
 * Groups one parsed drill plan: its info record, optional tunnel and plan names, and its lists of
 * holes, line links and sequence links.
 */
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public class IredesDrillPlanContent
    {
        public DrillPlanInfo DrillPlanInfo { get; set; }

        public Maybe<string> TunnelName { get; set; }

        public Maybe<string> PlanName { get; set; }

        public IList<IredesDrillPlanHole> Holes { get; set; }

        public IList<IredesLineLink> LineLinks { get; set; }

        public IList<IredesSequenceLink> SequenceLinks { get; set; }
    }
}
