/*
 * Declares a summary report handler that returns an ASP.NET Core FileStreamResult for an id and a
 * language string.
 */
using System.Globalization;
using Microsoft.AspNetCore.Mvc;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport;

public interface IGetTunnelSummaryReportHandler
{
    public Task<Result<FileStreamResult>> Handle(Guid id, string language);
}

public interface ITunnelSummaryReportCreator
{
  /// <summary>
  /// Builds a sequence of sheets from one summary, formatted for the given culture.
  /// </summary>
  IEnumerable<Sheet> Create(TunnelSummary tunnelSummary, CultureInfo culture);
}
