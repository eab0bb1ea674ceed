/*
 * Fetches one profile scan of a tunnel and turns each of its points into a ScanPoint with a
 * coordinate and an optional color. The tunnel is looked up first, so an unknown tunnel gives
 * TunnelNotFound and a known tunnel without the scan gives ProfileScanNotFound.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetProfileScan
{
    public class GetProfileScanHandler : IGetProfileScanHandler
    {
        private readonly AnalysisContext _context;

        public GetProfileScanHandler(AnalysisContext context)
        {
            _context = context;
        }

        public async Task<Result<GetProfileScanResult>> Handle(Guid id, Guid scanId)
        {
            // Points are mapped with a deferred Select, so the coordinate and color conversions
            // run when the result's Points are enumerated; a point whose color is absent stays
            // absent.
            return await _context.Tunnels.FirstOrNothingAsync(t => t.Id == id).FoldAsync(
                tunnel => tunnel.ProfileScans
                    .FirstOrNothing(scan => scan.Id == scanId)
                    .Fold(
                        scan => Result.Ok(
                            new GetProfileScanResult(
                                scan.Points.Select(
                                    p => new ScanPoint(
                                        p.Item1.ToCoordinate(),
                                        p.Item2.Map(c => c.ToColor())
                                    )
                                )
                            )
                        ),
                        () => Result<GetProfileScanResult>.Error(Error.ProfileScanNotFound)
                    ),
                () => Result<GetProfileScanResult>.Error(Error.TunnelNotFound)
            );
        }
    }

    public class ScanPoint
    {
        public ScanPoint(Coordinate geoCoordinate, Maybe<Color> color)
        {
            GeoCoordinate = geoCoordinate;
            Color = color;
        }

        public Coordinate GeoCoordinate { get; }
        public Maybe<Color> Color { get; }
    }
}
