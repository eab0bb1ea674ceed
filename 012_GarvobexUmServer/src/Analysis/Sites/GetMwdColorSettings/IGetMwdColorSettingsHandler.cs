/*
 * Fetches MWD color settings for a site, with the result wrapped in a Result.
 */
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings
{
    public interface IGetMwdColorSettingsHandler
    {
        Task<Result<GetMwdColorSettingsResult>> Handle(Guid siteId);
    }
}
