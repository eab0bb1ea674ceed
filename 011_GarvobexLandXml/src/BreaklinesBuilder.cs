/*
 * Joins breaklines end to end as they are added. A breakline that begins where the most recent one
 * ends is appended to it; any other breakline starts a new entry.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class BreaklinesBuilder
    {
        private readonly List<List<AcPoint>> _breaklines;

        public BreaklinesBuilder()
        {
            _breaklines = new List<List<AcPoint>>();
        }

        public BreaklinesBuilder Add(Breakline breakline)
        {
            return Add(breakline.ToList());
        }

        public BreaklinesBuilder Add(List<AcPoint> breakline)
        {
            // Empty input is ignored and leaves the builder unchanged.
            if (!breakline.Any())
            {
                return this;
            }

            if (!_breaklines.Any())
            {
                // The list is stored, not copied, so later merges append to the caller's list;
                // Add(Breakline) passes a ToList copy instead.
                _breaklines.Add(breakline);
                return this;
            }

            var lastBreakline = _breaklines.Last();

            var last = lastBreakline.Last();
            var first = breakline.First();

            // Only the most recent entry is compared; e.g. [A, B, C] then [C, D] gives [A, B, C,
            // D], with C kept once.
            if (last == first)
            {
                lastBreakline.AddRange(breakline.Skip(1));
                return this;
            }

            _breaklines.Add(breakline);

            return this;
        }

        public List<Breakline> Build()
        {
            // Each Breakline wraps the builder's own list, so an Add after Build can extend the
            // last built breakline.
            return _breaklines.Select(x => new Breakline(x)).ToList();
        }
    }
}
