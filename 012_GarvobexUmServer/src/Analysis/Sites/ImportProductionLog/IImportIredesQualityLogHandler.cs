/*
 * Imports an IREDES quality log for a site from a named stream, reporting the outcome as
 * Result<Unit>.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public interface IImportIredesQualityLogHandler
    {
        Task< Result<Unit> > Handle(Guid siteId, string fileName, Stream content);
    }
}
