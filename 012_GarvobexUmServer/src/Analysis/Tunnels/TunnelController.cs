/*
 * Exposes tunnel analysis over HTTP under api/analysis/tunnel. Each action takes the tunnel id
 * from the route, receives its handler per request through FromServices and passes the route and
 * query values on. Handlers that return a Result are turned into an HTTP response by
 * ToStatusAsync, while the two round listings return an IAsyncEnumerable that ASP.NET Core streams
 * to the client. Section numbers arrive as doubles and are wrapped in SectionNumber where a
 * request object expects that type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValleVex;
using Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledSections;
using Garvobex.Um.Server.Analysis.Tunnels.GetMwd;
using Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetProfileScan;
using Garvobex.Um.Server.Analysis.Tunnels.GetRoundHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetRounds;
using Garvobex.Um.Server.Analysis.Tunnels.GetScannedSections;
using Garvobex.Um.Server.Analysis.Tunnels.GetSlice;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnel;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport;
using Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;
using Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    [Route("api/analysis/tunnel")]
    public class TunnelController : ControllerBase
    {
        //**************** /api/analysis/tunnel *****************//

        [HttpGet("{id}/completion")]
        public async Task<IActionResult> GetTunnelCompletion(Guid id, [FromServices] IGetTunnelCompletionHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/drilledsections")]
        public async Task<IActionResult> GetDrilledSections(Guid id, [FromQuery(Name = "categories")] HoleTypeCategory[] categories, [FromServices] IGetDrilledSectionsHandler handler)
        {
            return await handler.Handle(id, categories).ToStatusAsync();
        }

        [HttpGet("{id}/scannedsections")]
        public async Task<IActionResult> GetScannedSections(Guid id, [FromServices] IGetScannedSectionsHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/drilledholes")]
        public async Task<IActionResult> GetDrilledHoles(Guid id,
            [FromQuery(Name = "categories")] HoleTypeCategory[] categories,
            [FromServices] IGetDrilledHolesHandler handler)
        {
            return await handler.Handle(id, categories).ToStatusAsync();
        }

        [HttpGet("{id}/drilledholeoutlines")]
        public async Task<IActionResult> GetDrilledHoleOutlines(Guid id,
            [FromServices] IGetDrilledHoleOutlinesHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/plannedholes")]
        public async Task<IActionResult> GetPlannedHoles(Guid id,
            [FromServices] IGetPlannedHolesHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/mwd/{startsection}/{endsection}/{parameter}")]
        public async Task<IActionResult> GetMwd(
            Guid id,
            double startSection,
            double endSection,
            int parameter,
            [FromServices] IGetMwdHandler handler)
        {
            // Route segments such as startsection bind to startSection because route values are
            // matched without regard to case. The two bounds are wrapped as SectionNumber and
            // bundled with the id and parameter into one GetMwdRequest.
            return await handler.Handle(new GetMwdRequest(id, new SectionNumber(startSection), new SectionNumber(endSection), parameter)).ToStatusAsync();
        }

        [HttpGet("{id}/profilescan/{scanid}")]
        public async Task<IActionResult> GetProfileScan(
            Guid id,
            Guid scanId,
            [FromServices] IGetProfileScanHandler handler)
        {
            return await handler.Handle(id, scanId).ToStatusAsync();
        }

        [HttpGet("{id}/summary")]
        public async Task<IActionResult> GetSummary(Guid id, [FromServices] IGetTunnelSummaryHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/tunnelsummaryreport/{language}")]
        public async Task<IActionResult> GetTunnelSummaryReport(Guid id, string language, [FromServices] IGetTunnelSummaryReportHandler handler)
        {
            // The language segment is passed to the report handler as given, with no checks in the
            // controller.
            return await handler.Handle(id, language).ToStatusAsync();
        }

        [HttpGet("{id}/boltreport/{startsection}/{endsection}")]
        public async Task<IActionResult> GetBoltReport(Guid id, double startSection, double endSection, [FromServices] IGetBoltReportHandler handler)
        {
            // Unlike the MWD and volume statistics routes, the bolt report takes its section
            // bounds as plain doubles.
            return await handler.Handle(id, startSection, endSection).ToStatusAsync();
        }

        [HttpGet("{id}/slices/{section}")]
        public async Task<IActionResult> GetSlices(
            Guid id,
            double section,
            [FromServices] IGetSliceHandler handler)
        {
            // The single section number is wrapped and sent together with the id as a
            // GetSliceRequest.
            return await handler.Handle(new GetSliceRequest(id, new SectionNumber(section))).ToStatusAsync();
        }

        [HttpGet("{id}/volumestatistics/{startsection}/{endsection}")]
        public async Task<IActionResult> GetVolumeStatistics(
            Guid id, 
            double startSection, 
            double endSection, 
            [FromServices] IGetVolumeStatisticsHandler handler)
        {
            return await handler.Handle(new GetVolumeStatisticsRequest(id, new SectionNumber(startSection), new SectionNumber(endSection))).ToStatusAsync();
        }

        /// <summary>
        /// Concrete GetRoundsHandler and GetRoundHolesHandler types are injected rather than
        /// interfaces. Their results bypass ToStatusAsync, so these two routes map no Result to a
        /// status code.
        /// </summary>
        [HttpGet("{id}/rounds")]
        public IAsyncEnumerable<GetRoundsResult> GetRounds(Guid id, [FromServices] GetRoundsHandler handler)
        {
            return handler.Handle(id);
        }

        [HttpGet("{id}/round/{roundId}")]
        public IAsyncEnumerable<DrilledHoleInReferenceSystem> GetRoundHoles(Guid id, Guid roundId, [FromServices] GetRoundHolesHandler handler)
        {
            return handler.Handle(id, roundId);
        }

        /// <summary>
        /// Both attributes raise the body limit to 1000 * 1000 * 1000 = 1,000,000,000 bytes, one
        /// for the multipart form and one for the request as a whole.
        /// </summary>
        [HttpPost("{id}/scannedData")]
        [RequestFormLimits(MultipartBodyLengthLimit = 1000 * 1000 * 1000)]
        [RequestSizeLimit(1000 * 1000 * 1000)]
        public async Task<IActionResult> ImportScannedData(Guid id, [FromForm] IFormFile file, [FromServices] IImportScannedDataHandler handler)
        {
            // The delegate opens the uploaded file only when the handler invokes it, reads the
            // whole stream as text and disposes the reader once the read completes.
            return await handler.Handle(new ImportScannedDataCommand(id, async () =>
                {
                    using var reader = new System.IO.StreamReader(file.OpenReadStream());
                    return await reader.ReadToEndAsync();
                }))
                .ToStatusAsync();
        }
    }
}
