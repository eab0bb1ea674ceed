/*
 * Imports a Welneno profile scan into a tunnel of a site. The stream is parsed first, before any
 * database access. The site is then loaded with only the tunnels whose name equals the log's
 * tunnel name, together with their profile scans. A ProfileScan built from the log is added to
 * that tunnel, and the context is saved through OnOkAsync. The fileName argument is not used by
 * this code.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using ValleVex.AcMath;
using Garvobex.Um.Core.Parsers.Profile.Welneno;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public class ImportWelnenoProfileLogHandler : IImportWelnenoProfileLogHandler
    {
        private readonly AnalysisContext _context;

        public ImportWelnenoProfileLogHandler(AnalysisContext context)
        {
            _context = context;
        }

        public Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content)
        {
            return Parse(content)
                .BindAsync(async log =>
                {
                    // The filtered Include restricts site.Tunnels to tunnels named log.TunnelName,
                    // so this lookup also acts as the tunnel match.
                    var site = await _context.Sites
                        .Include(s => s.Tunnels
                                       .Where(t => t.Name == log.TunnelName))
                        .ThenInclude(t => t.ProfileScans)
                        .SingleOrDefaultAsync(s => s.Id == siteId);

                    if (site is null)
                    {
                        return Result<Unit>.Error(Error.SiteNotFound);
                    }

                    // A predicate-free SingleOrDefault depends on the filtered Include. It returns
                    // null when no tunnel has the name, and it throws if two do.
                    var existingTunnel = site.Tunnels.SingleOrDefault();

                    return existingTunnel is null
                        ? Result<Unit>.Error(Error.NoMatchingTunnelFound)
                        : existingTunnel.AddProfileScan(CreateProfileScan(log));
                })
                .OnOkAsync(async _ => await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Any parser exception becomes InvalidFile. This handler has no logger, so nothing is
        /// recorded about the failure.
        /// </summary>
        private static Result<ProfileLog> Parse(Stream content)
        {
            try
            {
                return WelnenoProfileLogParser.Parse(content).ToOk();
            }
            catch (Exception)
            {
                return Result<ProfileLog>.Error(Error.InvalidFile);
            }
        }

        private static ProfileScan CreateProfileScan(ProfileLog log)
        {
            // The stored coordinates stay in the reference system. Only the bounds are computed in
            // geo coordinates.
            var coordinates = log.Points
                                 .Select(p => p.ToReferenceSystemCoordinate())
                                 .ToList();
            var rotationMatrix = log.NavigationData.RotationMatrix.ToRotationMatrix();
            var translationVector = log.NavigationData.TranslationVector.ToTranslationVector();
            // Each point is moved into the geo system with the log's rotation and translation.
            // Pipe then hands the whole list to GetBounds, so the bounds cover the transformed
            // points, not the stored ones.
            var bounds =
                coordinates
                    .Select(p => p.TransformToGeoSystem(rotationMatrix, translationVector))
                    .ToList()
                    .Pipe(points => points.GetBounds());

            var profileScan = new ProfileScan(
                                rotationMatrix,
                                translationVector,
                                coordinates,
                                new SectionNumber(log.SectionNumber),
                                bounds,
                                log.NavigationDate)
            {
                LogInformation = new ProfileLogInformation
                {
                    LogType = log.LogType,
                    NavigationDetails = log.NavigationDetails.ValueOrDefault(string.Empty),
                    NavigationType = log.NavigationType,
                    SectionNumberIsFixed = true,
                }
            };

            return profileScan;
        }
    }
}
