/*
 * Imports a production log for a site from a named stream, with the outcome given as Result<Unit>.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public interface IImportProductionLogHandler
    {
        Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content);
    }
}
