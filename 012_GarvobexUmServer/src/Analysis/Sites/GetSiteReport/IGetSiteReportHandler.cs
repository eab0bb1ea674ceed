/*
 * Produces the report for one site, identified by id, wrapped in a Result.
 */
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
    public interface IGetSiteReportHandler
    {
        Task<Result<GetSiteReportResult>> Handle(Guid siteId);
    }
}
