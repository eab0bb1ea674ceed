/*
 * Declares a drilled holes handler that takes an id and an array of hole type categories.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoles;

public interface IGetDrilledHolesHandler
{
    Task<Result<GetDrilledHolesResult>> Handle(Guid id, HoleTypeCategory[] holeTypeCategories);
}
