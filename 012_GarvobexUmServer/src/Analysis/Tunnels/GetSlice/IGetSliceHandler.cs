/*
 * Declares a slice handler that maps a GetSliceRequest to a Result of GetSliceResult.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetSlice;

public interface IGetSliceHandler
{
    Task<Result<GetSliceResult>> Handle(GetSliceRequest request);
}
