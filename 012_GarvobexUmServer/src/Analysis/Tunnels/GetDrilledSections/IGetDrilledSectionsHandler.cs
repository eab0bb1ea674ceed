/*
 * Declares a drilled sections handler that takes an id and an array of hole type categories.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledSections;

public interface IGetDrilledSectionsHandler
{
    Task<Result<GetDrilledSectionsResult>> Handle(Guid id, HoleTypeCategory[] categories);
}
