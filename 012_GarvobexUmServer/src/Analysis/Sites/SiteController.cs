/*
 * Provides HTTP endpoints under api/analysis/site for a site's report, its MWD color settings and
 * the import of a production log. Each action gets its handler from the DI container for that
 * request, passes the route id to it, and converts the handler's result into an HTTP response with
 * ToStatusAsync.
 */
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings;
using Garvobex.Um.Server.Analysis.Sites.GetSiteReport;
using Garvobex.Um.Server.Analysis.Sites.ImportProductionLog;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites
{
    [Route("api/analysis/site")]
    public class SiteController : ControllerBase
    {
        [HttpGet("{id}/report")]
        public async Task<IActionResult> GetSiteReport(Guid id, [FromServices] IGetSiteReportHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/mwdcolorsettings")]
        public async Task<IActionResult> GetMwdColorSettings(Guid id, [FromServices] IGetMwdColorSettingsHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpPost("{id}/productionlog")]
        public async Task<IActionResult> ImportProductionLog(Guid id, [FromForm] IFormFile file, [FromServices] IImportProductionLogHandler handler)
        {
            // The stream is disposed only when the action returns, so the handler must finish
            // reading it before its awaited task completes.
            await using Stream stream = file.OpenReadStream();
            return await handler.Handle(id, file.FileName, stream).ToStatusAsync();
        }
    }
}
