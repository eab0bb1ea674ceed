/*
 * Imports a Welneno profile log for a site from a named stream, with the outcome given as
 * Result<Unit>.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public interface IImportWelnenoProfileLogHandler
    {
        Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content);
    }
}
