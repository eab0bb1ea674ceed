/*
 * Streams the drilled holes of one round of one tunnel as reference-system holes, with the drill
 * bit diameter converted from millimetres to meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetRoundHoles
{
    public class GetRoundHolesHandler
    {
        private readonly AnalysisContext _context;

        public GetRoundHolesHandler(AnalysisContext context)
        {
            _context = context;
        }

        public IAsyncEnumerable<DrilledHoleInReferenceSystem> Handle(Guid tunnelId, Guid roundId)
        {
            // No error is raised for unknown ids: a missing tunnel yields no rows and a missing
            // round yields a null row, and either case ends as an empty stream.
            return _context.Tunnels.AsQueryable()
                .Where(x => x.Id == tunnelId)
                .Select(x => x.Rounds.FirstOrDefault(r => r.Id == roundId))
                .AsAsyncEnumerable()
                .SelectMany(round =>
                    round == null
                        ? Enumerable.Empty<DrilledHoleInReferenceSystem>().ToAsyncEnumerable()
                        : round.DrilledHoles.Select(
                            hole => new DrilledHoleInReferenceSystem(
                                hole.StartPoint,
                                hole.EndPoint,
                                hole.DrillBitDiameterInMillimeter / 1000.0,
                                hole.Category
                            )
                        ).ToAsyncEnumerable()
                );
        }
    }
}
