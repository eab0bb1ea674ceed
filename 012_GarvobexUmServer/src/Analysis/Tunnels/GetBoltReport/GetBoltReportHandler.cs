/*
 * Loads one tunnel together with its sections, contours, contour points, rounds and drilled holes,
 * runs the bolt report generator over a range of sections, and wraps the result.
 */
using ValleVex;
using Microsoft.EntityFrameworkCore;
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport
{
    public class GetBoltReportHandler : IGetBoltReportHandler
    {
        private readonly AnalysisContext _analysisContext;
        private readonly IBoltReportGenerator _boltReportGenerator;

        public GetBoltReportHandler(AnalysisContext analysisContext, IBoltReportGenerator boltReportGenerator)
        {
            _analysisContext = analysisContext;
            _boltReportGenerator = boltReportGenerator;
        }

        public async Task<Result<GetBoltReportResult>> Handle(Guid id, double startSection, double endSection)
        {
            // The generator reads all these navigation properties, so they are loaded eagerly
            // here. SingleOrDefaultAsync throws if more than one tunnel has this id.
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Sections)
                    .ThenInclude(x => x.Contour)
                    .ThenInclude(x => x.Points)
                .Include(x => x.Rounds)
                    .ThenInclude(x => x.DrilledHoles)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel == null)
            {
                // An unknown id returns the TunnelNotFound error, so the generator is never
                // called.
                return Result<GetBoltReportResult>.Error(Error.TunnelNotFound);
            }

            return _boltReportGenerator
                .Generate(tunnel, startSection, endSection)
                .Pipe(projectedBoltHoles => new GetBoltReportResult(projectedBoltHoles))
                .ToOk();
        }
    }
}
