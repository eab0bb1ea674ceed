/*
 * A Boomer drilled round for one tunnel section that can turn every one of its MWD holes into a
 * hole for a single parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class BoomerMwdRound : MwdLog
    {
        protected override Guid RigFamilyId { get; set; } = Guid.Parse("0e39acea-f6ea-4785-bd67-e35f9ebc5e24");

        protected BoomerMwdRound() { }

        public BoomerMwdRound(SectionNumber sectionNumber, IList<BoomerMwdHole> holes)
        {
            SectionNumber = sectionNumber;
            Holes = holes;
        }

        public virtual SectionNumber SectionNumber { get; private set; }

        public virtual IList<BoomerMwdHole> Holes { get; private set; }

        /// <summary>
        /// The result is lazy, so each enumeration calls ToParameterHole again for every hole, and
        /// that call parses the hole's DataSamples anew.
        /// </summary>
        public IEnumerable<MwdParameterHole> GetParameterHoles(BoomerMwdParameter parameter)
        {
            return Holes.Select(hole => hole.ToParameterHole(parameter));
        }
    }
}
