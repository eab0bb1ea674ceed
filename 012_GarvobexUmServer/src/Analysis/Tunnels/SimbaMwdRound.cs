/*
 * Groups the Simba MWD holes of one section under a fixed rig-family id. GetParameterHoles maps
 * each hole, in list order, to a parameter hole for the given parameter. The mapping is lazy and
 * reruns each time the result is enumerated.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SimbaMwdRound : MwdLog
    {
        protected override Guid RigFamilyId { get; set; } = Guid.Parse("0862fdb6-ec90-4bd9-bf57-288341684925");
        protected SimbaMwdRound()
        {
        }

        public SimbaMwdRound(SectionNumber sectionNumber, IList<SimbaMwdHole> holes)
        {
            SectionNumber = sectionNumber;
            Holes = holes;
        }

        public virtual SectionNumber SectionNumber { get; private set; }
        public virtual IList<SimbaMwdHole> Holes { get; private set; }

        public IEnumerable<MwdParameterHole> GetParameterHoles(SimbaMwdParameter parameter) =>
            Holes.Select(hole => hole.ToParameterHole(parameter));
    }
}
