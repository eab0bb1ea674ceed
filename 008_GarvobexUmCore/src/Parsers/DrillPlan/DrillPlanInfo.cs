/*
 * Plain data holder for a drill plan's date, optional name, planner and comment, its filename and
 * its rig family.
 */
using System;
using ValleVex;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public class DrillPlanInfo
    {
        public DateTime Date { get; set; }

        public Maybe<string> Name { get; set; }

        public Maybe<string> Planner { get; set; }

        public Maybe<string> Comment { get; set; }

        public string Filename { get; set; }

        public RigFamily RigFamily { get; set; }
    }
}
