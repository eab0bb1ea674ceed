/*
 * Declares the analysis-side planned holes handler, which maps one id to a Result of
 * GetPlannedHolesResult.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles;

public interface IGetPlannedHolesHandler
{
    Task<Result<GetPlannedHolesResult>> Handle(Guid id);
}
