/*
 * Declares a profile scan handler that takes an id and a scan id and returns a Result.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetProfileScan;

public interface IGetProfileScanHandler
{
    Task<Result<GetProfileScanResult>> Handle(
        Guid id,
        Guid scanId);
}
