/*
 * Builds a downloadable spreadsheet of a tunnel's summary in the requested language. The summary
 * comes from the service, the report creator turns it into sheets, the report builder renders them
 * to a stream, and the stream is wrapped in a file result named with the current time.
 */
using ValleVex.Extensions;
using ValleVex.Utils;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport
{
    public class GetTunnelSummaryReportHandler : IGetTunnelSummaryReportHandler
    {
        private readonly ITunnelSummaryService _tunnelSummaryService;
        private readonly ITimeService _timeService;
        private readonly IReportBuilder _reportBuilder;
        private readonly ITunnelSummaryReportCreator _summaryReportCreator;

        public GetTunnelSummaryReportHandler(ITunnelSummaryService tunnelSummaryService, ITimeService timeService, IReportBuilder reportBuilder, ITunnelSummaryReportCreator summaryReportCreator)
        {
            _tunnelSummaryService = tunnelSummaryService;
            _timeService = timeService;
            _reportBuilder = reportBuilder;
            _summaryReportCreator = summaryReportCreator;
        }

        public async Task<Result<FileStreamResult>> Handle(Guid id, string language)
        {
            // An unknown culture name makes CultureInfo throw before any service call. Passing
            // false ignores user overrides of the culture's settings.
            var culture = new CultureInfo(language, false);
            return await CreateXlsxFile(id, culture);
        }

        private async Task<Result<FileStreamResult>> CreateXlsxFile(Guid id, CultureInfo culture)
        {
            var result = await _tunnelSummaryService.Get(id);

            // A failed service result passes through Map unchanged, so no file is built and the
            // error is returned.
            return result.Map(x => new FileStreamResult(_reportBuilder.Create(_summaryReportCreator.Create(x.TunnelSummary, culture)), MediaTypeHeaderValue.Parse("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"))
            {
                FileDownloadName = $"tunnelSummaryReport_{_timeService.Now.ToISO8601FileName()}.xlsx"
            });
        }
    }
}
