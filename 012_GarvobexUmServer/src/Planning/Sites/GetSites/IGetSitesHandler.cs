/*
 * Declares the sites handler; it takes no input and returns GetSitesResult with no Result wrapper.
 */
namespace Garvobex.Um.Server.Planning.Sites.GetSites;

public interface IGetSitesHandler
{
    Task<GetSitesResult> Handle();
}
