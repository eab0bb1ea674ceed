/*
 * Imports a Boomer quality log into a site as a new drilling round. The site is loaded with its
 * tunnels, rounds and drilled holes before the stream is parsed, so a missing site is reported
 * even when the file would not parse. The parsed log chooses a tunnel by name and a Round is built
 * from the log and handed to that tunnel's AddRound. The context is saved only through OnOkAsync,
 * after the whole chain has produced a result. Each failure (missing site, unparseable file, no
 * matching tunnel) becomes an error Result rather than an exception, and AddRound's own result is
 * passed through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Parsers.QualityLog.Boomer;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public class ImportBoomerQualityLogHandler : IImportBoomerQualityLogHandler
    {
        /// <summary>
        /// The same context loads the site and saves it, so the round added to the tracked tunnel
        /// is what SaveChangesAsync writes.
        /// </summary>
        private readonly AnalysisContext _context;
        private readonly ILogger<ImportBoomerQualityLogHandler> _logger;

        public ImportBoomerQualityLogHandler(
            AnalysisContext context,
            ILogger<ImportBoomerQualityLogHandler> logger)
        {
            _context = context;
            _logger = logger;
        }

        public async Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content)
        {
            // The Include chain loads each tunnel's existing rounds and their drilled holes into
            // the tracked graph, so the tunnel's Rounds collection is filled when AddRound runs.
            var site = await _context.Sites
                .Include(s => s.Tunnels)
                .ThenInclude(t => t.Rounds)
                .ThenInclude(r => r.DrilledHoles)
                .SingleOrDefaultAsync(s => s.Id == siteId);

            if (site is null)
            {
                return Result<Unit>.Error(Error.SiteNotFound);
            }

            return await Parse(fileName, content)
                .Bind(log =>
                {
                    // The match is an exact string comparison between the tunnel name and the
                    // log's tunnel file name; two tunnels with that name make SingleOrDefault
                    // throw instead of returning an error.
                    var tunnel = site.Tunnels.SingleOrDefault(t => t.Name == log.TunnelFilename);
                    return tunnel is null
                        ? Result<Unit>.Error(Error.NoMatchingTunnelFound)
                        : tunnel.AddRound(CreateRound(log));
                })
                .OnOkAsync(async _ => await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Builds the round with a fresh id. Holes keep log order and get a 1-based DrillOrder, so
        /// the third hole in the log gets 3. Points are converted directly with
        /// ToReferenceSystemCoordinate, with no site coordinate transform. The bit diameter is
        /// passed as 0, the planned-hole list is empty, and the rig family is Unknown.
        /// </summary>
        private static Round CreateRound(BoomerQualityLog log) =>
            new Round(
                Guid.NewGuid(),
                new SectionNumber(log.SectionNumber),
                log.Holes.Select((h, index) =>
                             new DrilledHole(
                                 h.StartPoint.ToReferenceSystemCoordinate(),
                                 h.EndPoint.ToReferenceSystemCoordinate(),
                                 0,
                                 h.HoleType,
                                 h.PenetrationRate,
                                 h.BoomIndex,
                                 new RoundLogHoleInformation
                                 {
                                     HoleId = h.HoleId,
                                     BitType = h.BitType,
                                     AutoType = h.AutoType,
                                     HoleEndDate = h.HoleEndDate,
                                     DrillTime = h.Drilltime,
                                     HoleStatus = h.HoleStatus,
                                     ReqDepth = h.ReqDepth,
                                     PlannedDepth = h.PlannedDepth,
                                     NumberOfStops = h.NumberOfStops,
                                     CalculatedDepth = h.CalculatedDepth,
                                     TypeOfDrilling = h.TypeOfDrilling,
                                     TransformationMatrixOneBasedIndex = h.TransformationMatrixOneBasedIndex,
                                     DrillOrder = index + 1
                                 }))
                     .ToList(),
                new List<PlannedHole>(),
                log.NavigationData.RotationMatrix.ToRotationMatrix(),
                log.NavigationData.TranslationVector.ToTranslationVector(),
                log.StartLogDate,
                log.EndLogDate,
                RigFamily.Unknown,
                new RoundLogInformation
                {
                    DrillPlanFileName = log.DrillPlanFilename,
                    LaserFileName = log.LaserFilename,
                    LogFileName = log.LogFilename,
                    TunnelFileName = log.TunnelFilename,
                    RcsVersion = log.RcsVersion,
                    RigSerial = log.RigSerial,
                    HolesMissed = log.HolesMissed,
                });

        /// <summary>
        /// Any exception from the parser is logged with the file name and turned into InvalidFile,
        /// so no partly read log reaches Bind.
        /// </summary>
        private Result<BoomerQualityLog> Parse(string fileName, Stream content)
        {
            try
            {
                return BoomerQualityLogParser.Parse(fileName, content).ToOk();
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Error parsing file {fileName}");
                return Result<BoomerQualityLog>.Error(Error.InvalidFile);
            }
        }
    }
}
