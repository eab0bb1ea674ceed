/*
 * Declares a scanned sections handler that takes a tunnel id and returns a Result.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetScannedSections;

public interface IGetScannedSectionsHandler
{
    Task<Result<GetScannedSectionsResult>> Handle(Guid tunnelId);
}
