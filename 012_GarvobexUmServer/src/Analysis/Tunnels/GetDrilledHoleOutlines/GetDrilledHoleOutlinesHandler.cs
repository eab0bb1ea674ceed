/*
 * Answers a tunnel query with one outline per drilled round, or TunnelNotFound when no tunnel has
 * the id. Each outline is built from the end points of a round's holes in the reference system.
 * Holes are first filtered on the Bolt category, and a convex hull is taken over the X and Y of
 * the remaining end points. Each hull vertex is mapped back to a hole, whose end point is
 * transformed into the geo system with the round's rotation matrix and translation vector.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry;
using ValleVex.Mathematics.Geometry.Primitives;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines
{
    public class GetDrilledHoleOutlinesHandler : IGetDrilledHoleOutlinesHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetDrilledHoleOutlinesHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<GetDrilledHoleOutlinesResult>> Handle(Guid id)
        {
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                .ThenInclude(x => x.DrilledHoles)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel == null)
            {
                return Result<GetDrilledHoleOutlinesResult>.Error(Error.TunnelNotFound);
            }

            return tunnel.DrilledRoundsInReferenceSystem.Select(
                    GetGeoSystemOutline
                )
                .Pipe(outlines => new GetDrilledHoleOutlinesResult(outlines))
                .ToOk();
        }

        private static DrilledHoleOutline GetGeoSystemOutline(DrilledRoundInReferenceSystem round)
        {
            var holes = round.Holes.Except(x => x.Category == HoleTypeCategory.Bolt).ToList();

            var convexHull = AndrewsMonotoneChainConvexHullAlgorithm.FindConvexHull(
                holes.Select(h => new Point2D(h.EndPoint.X, h.EndPoint.Y))
            );

            // Several holes can share an X,Y end point; ordering by Z and taking the last keeps
            // the one with the largest Z, so holes at the same spot with Z of 3 and 5 give the one
            // with 5.
            return convexHull.Vertices
                .Select(vertex => holes
                    .Where(h => vertex == new Point2D(h.EndPoint.X, h.EndPoint.Y))
                    .OrderBy(h => h.EndPoint.Z)
                    .Last()
                )
                .Select(x => x.EndPoint.TransformToGeoSystem(round.RotationMatrix, round.TranslationVector))
                .Pipe(coordinates => new DrilledHoleOutline(coordinates));
        }
    }
}
