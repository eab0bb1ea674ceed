/*
 * Declares a handler that maps a GetMwdRequest to a Result of GetMwdResult.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetMwd;

public interface IGetMwdHandler
{
  Task<Result<GetMwdResult>> Handle(GetMwdRequest request);
}
