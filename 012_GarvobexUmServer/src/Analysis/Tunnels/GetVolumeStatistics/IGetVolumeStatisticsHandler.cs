/*
 * Declares a volume statistics handler that maps its request type to a Result of statistics.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;

public interface IGetVolumeStatisticsHandler
{
  Task<Result<GetVolumeStatisticsResult>> Handle(GetVolumeStatisticsRequest request);
}
