/*
 * Declares a site location handler that maps one id to a Result of GetSiteLocationResult.
 */
namespace Garvobex.Um.Server.Planning.Sites.GetSiteLocation;

public interface IGetSiteLocationHandler
{
    Task<Result<GetSiteLocationResult>> Handle(Guid id);
}
