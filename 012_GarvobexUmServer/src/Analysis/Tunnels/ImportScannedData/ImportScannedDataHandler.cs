/*
 * Imports a scanned profile into an existing tunnel. The handler looks up the tunnel, reads the
 * file content through the command's delegate and parses it with the importer. If points are
 * found, it adds them as a profile scan stamped with the current time and then saves.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex.ManagerUtils;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData
{
    /// <summary>
    /// The file content is passed as a delegate, so it is read only after the tunnel lookup
    /// succeeds; an unknown tunnel id never triggers the read.
    /// </summary>
    public class ImportScannedDataCommand
    {
        public ImportScannedDataCommand(Guid tunnelId, Func<Task<string>> getFileContent)
        {
            TunnelId = tunnelId;
            GetFileContent = getFileContent;
        }

        public Func<Task<string>> GetFileContent { get; }

        public Guid TunnelId { get; }
    }

    public class ImportScannedDataHandler : IImportScannedDataHandler
    {
        private readonly AnalysisContext _context;
        private readonly IScannedDataImporter _importer;
        private readonly ValleVex.Utils.ITimeService _timeService;

        public ImportScannedDataHandler(AnalysisContext context, IScannedDataImporter importer, ValleVex.Utils.ITimeService timeService)
        {
            _context = context;
            _importer = importer;
            _timeService = timeService;
        }

        public async Task<Result<Unit>> Handle(ImportScannedDataCommand command)
        {
            var tunnel = await _context.Tunnels.AsQueryable().SingleOrDefaultAsync(x => x.Id == command.TunnelId);

            if (tunnel == null)
            {
                return Result<Unit>.Error(Error.TunnelNotFound);
            }

            var scannedDataParseResult = _importer.Import(await command.GetFileContent());

            return await scannedDataParseResult
                .Bind(sd =>
                {
                    // An empty point set becomes NoPointsFound; otherwise the points are
                    // materialized into a list before being handed to AddProfileScan.
                    return !sd.Points.Any()
                        ? Result<Unit>.Error(Error.NoPointsFound)
                        : tunnel.AddProfileScan(sd.Points.ToList(), _timeService.Now);
                })
                .OnOkAsync(async _ =>
                {
                    // Changes are saved only when both the parse and AddProfileScan return Ok; on
                    // any error, nothing is written.
                    await _context.SaveChangesAsync();
                });
        }
    }

    public class ImportScannedDataRequest
    {
        public string FileContent { get; set; }
    }

    public class ScannedDataParseResult
    {
        /// <summary>
        /// Each parsed point pairs a geographic position with a color.
        /// </summary>
        public System.Collections.Generic.IEnumerable<(GeoSystemCoordinate position, AcColor color)> Points { get; }

        public ScannedDataParseResult(System.Collections.Generic.IEnumerable<(GeoSystemCoordinate position, AcColor color)> points)
        {
            Points = points;
        }
    }
}
