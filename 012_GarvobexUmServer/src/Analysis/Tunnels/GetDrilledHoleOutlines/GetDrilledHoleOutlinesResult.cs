/*
 * Carries the outlines produced by the drilled hole outlines handler, one per drilled round, to
 * the caller.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines
{
    public class GetDrilledHoleOutlinesResult
    {
        public GetDrilledHoleOutlinesResult(IEnumerable<DrilledHoleOutline> outlines)
        {
            Outlines = outlines;
        }

        public IEnumerable<DrilledHoleOutline> Outlines { get; }
    }
}
