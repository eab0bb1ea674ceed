/*
 * Immutable response holding the single coordinate that GetSiteLocationHandler computes for a
 * site.
 */
namespace Garvobex.Um.Server.Planning.Sites.GetSiteLocation
{
    public class GetSiteLocationResult
    {
        public GetSiteLocationResult(Coordinate coordinate)
        {
            this.Coordinate = coordinate;
        }

        public Coordinate Coordinate { get; }
    }
}
