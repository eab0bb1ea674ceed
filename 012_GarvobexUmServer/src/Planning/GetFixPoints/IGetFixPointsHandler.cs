/*
 * Declares a fix points handler that maps one id to a Result of GetFixPointsResult.
 */
namespace Garvobex.Um.Server.Planning.GetFixPoints;

public interface IGetFixPointsHandler
{
  Task<Result<GetFixPointsResult>> Handle(Guid id);
}
