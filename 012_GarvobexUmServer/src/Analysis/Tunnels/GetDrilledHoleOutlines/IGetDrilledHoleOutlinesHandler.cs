/*
 * Declares a handler that returns drilled hole outlines for one id, wrapped in a Result.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines;

public interface IGetDrilledHoleOutlinesHandler
{
    Task<Result<GetDrilledHoleOutlinesResult>> Handle(Guid id);
}
