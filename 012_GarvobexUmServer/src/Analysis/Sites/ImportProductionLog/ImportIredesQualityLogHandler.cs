/*
 * Imports an IREDES quality log into a site as a new drilling round. The handler follows the same
 * path as the Boomer import: it loads the site with its tunnels, rounds and holes, parses the
 * stream through the injected parser, matches a tunnel by name, adds the built round and saves
 * through OnOkAsync. The difference lies in the coordinates. Every hole's start and end point
 * passes through a matrix chosen from the log's rig family, using either the site's stored
 * coordinate system or the fixed IREDES tunnel reference system. The round also records the log's
 * rig family, drill bit diameter and the extra IREDES hole and log fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ValleVex.AcMath;
using Garvobex.Um.Core;
using Garvobex.Um.Core.CoordinateSystem;
using Garvobex.Um.Core.Parsers.QualityLog.Iredes;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    using CoordinateSystem = Garvobex.Um.Core.CoordinateSystem.CoordinateSystem;

    public class ImportIredesQualityLogHandler : IImportIredesQualityLogHandler
    {
        private readonly AnalysisContext _context;
        private readonly ILogger<ImportIredesQualityLogHandler> _logger;
        /// <summary>
        /// This parser is injected, while the Boomer import calls a static parser.
        /// </summary>
        private readonly IIredesQualityLogParser _iredesQualityLogParser;


        public ImportIredesQualityLogHandler(
            AnalysisContext context,
            ILogger<ImportIredesQualityLogHandler> logger,
            IIredesQualityLogParser iredesQualityLogParser)
        {
            _context = context;
            _logger = logger;
            _iredesQualityLogParser = iredesQualityLogParser;
        }

        public async Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content)
        {
            // The eager loading brings the tunnel's existing rounds into the tracked graph before
            // AddRound is called.
            var site = await _context.Sites
                .Include(s => s.Tunnels)
                .ThenInclude(t => t.Rounds)
                .ThenInclude(r => r.DrilledHoles)
                .SingleOrDefaultAsync(s => s.Id == siteId);

            // The site is checked before the stream is read, so an unknown site id wins over an
            // invalid file.
            if (site is null)
            {
                return Result<Unit>.Error(Error.SiteNotFound);
            }

            return await Parse(fileName, content)
                .Bind(log =>
                {
                    // This is an exact name comparison with the log's tunnel file name. Duplicate
                    // tunnel names make SingleOrDefault throw rather than return
                    // NoMatchingTunnelFound.
                    var tunnel = site.Tunnels.SingleOrDefault(t => t.Name == log.TunnelFilename);
                    return tunnel is null
                        ? Result<Unit>.Error(Error.NoMatchingTunnelFound)
                        : tunnel.AddRound(CreateRound(log, site));
                })
                .OnOkAsync(async _ => await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Takes the site because Boomer and Boltec logs need the site's own coordinate system to
        /// build the transform.
        /// </summary>
        private static Round CreateRound(IredesQualityLog log, Site site)
        {
            // The transform is built once per log and reused for both points of every hole, so the
            // matrix is not rebuilt for each point.
            var toInternalReferenceSystem = CreateTransform(log.RigFamily, site);

            var round = new Round(
                Guid.NewGuid(),
                new SectionNumber(log.SectionNumber),
                log.Holes.Select((h, index) =>
                             new DrilledHole(
                                 toInternalReferenceSystem(h.StartPoint),
                                 toInternalReferenceSystem(h.EndPoint),
                                 h.DrillBitDiameter,
                                 h.HoleType,
                                 h.PenetrationRate,
                                 h.BoomIndex,
                                 new RoundLogHoleInformation
                                 {
                                     BitType = h.BitType,
                                     AutoType = h.AutoType,
                                     HoleStartDate = h.HoleStartDate,
                                     HoleEndDate = h.HoleEndDate,
                                     DrillTime = h.DrillTime,
                                     NumberOfStops = h.NumberOfStops,
                                     HoleId = h.HoleId,
                                     HoleStatus = h.HoleStatus,
                                     RollAngle = h.RollAngle,
                                     HoleName = h.HoleName,
                                     PercussionTime = h.PercussionTime,
                                     HoleOptions = h.HoleOptions,
                                     BoltInformation = h.BoltInformation,
                                     DrillOrder = index + 1,
                                 }))
                     .ToList(),
                new List<PlannedHole>(),
                log.NavigationData.RotationMatrix.ToRotationMatrix(),
                log.NavigationData.TranslationVector.ToTranslationVector(),
                log.StartLogDate,
                log.EndLogDate,
                log.RigFamily,
                new RoundLogInformation
                {
                    DrillPlanIdRef = log.DrillPlanIdRef,
                    DrillPlanNameRef = log.DrillPlanNameRef,
                    LaserFileName = log.LaserFilename,
                    LogFileName = log.LogFilename,
                    TunnelFileName = log.TunnelFilename,
                    RcsVersion = log.RcsVersion,
                    RigSerial = log.RigSerial,
                    SetupType = log.SetupType,
                    EquipmentType = log.EquipmentType,
                    ReportId = log.ReportId,
                });

            return round;
        }

        /// <summary>
        /// Boomer and Boltec logs use the site's own axes and orientation; all other families,
        /// including Unknown, use the fixed IREDES tunnel reference system.
        /// </summary>
        private static Func<AcPoint, ReferenceSystemCoordinate> CreateTransform(RigFamily rigFamily, Site site)
        {
            // Only the two named families read the site; every other value falls to the fixed
            // system.
            var coordinateSytem = rigFamily == RigFamily.Boomer || rigFamily == RigFamily.Boltec
                ? GetSiteCoordinateSystem(site)
                : CoordinateSystem.IredesTunnelReferenceCoordinateSystem;

            // The matrix is computed here and captured by the returned lambda. Each point p then
            // costs one multiply, matrix * p, followed by conversion to a reference system
            // coordinate.
            var matrix = new MatrixFactory().GetFrom(coordinateSytem);
            return coordinate => (matrix * coordinate).ToReferenceSystemCoordinate();
        }

        /// <summary>
        /// Copies the site's stored forward and vertical axes, converted to AcPoint, and its
        /// orientation into a new CoordinateSystem. That object is used only to build the transform
        /// matrix.
        /// </summary>
        private static CoordinateSystem GetSiteCoordinateSystem(Site site) =>
            new CoordinateSystem
            {
                ForwardAxis = site.CoordinateSystem.ForwardAxis.ToAcPoint(),
                VerticalAxis = site.CoordinateSystem.VerticalAxis.ToAcPoint(),
                Orientation = site.CoordinateSystem.Orientation,
            };

        /// <summary>
        /// Parser exceptions are logged with the file name and mapped to InvalidFile, so Bind only
        /// ever sees a fully parsed log.
        /// </summary>
        private Result<IredesQualityLog> Parse(string fileName, Stream content)
        {
            try
            {
                return _iredesQualityLogParser.Parse(fileName, content).ToOk();
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Error parsing file {fileName}");
                return Result<IredesQualityLog>.Error(Error.InvalidFile);
            }
        }
    }
}
