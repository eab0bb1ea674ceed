/*
 * Builds MWD slices for a tunnel between two section numbers. An unknown tunnel gives
 * TunnelNotFound; otherwise the request's parameter index is resolved, and an unknown index gives
 * NoSuchMwdParameterIndex. The private Handle gathers MWD holes over a widened section range and
 * picks a slicing setting from their reference-system bounds. It then passes that setting to an
 * MwdSliceFactory, which cuts slices along the tunnel line between the requested sections.
 */
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetMwd
{
    public class GetMwdHandler : IGetMwdHandler
    {
        private readonly AnalysisContext _analysisContext;
        private readonly IMwdSlicingSettingFactory _settingFactory;

        public GetMwdHandler(AnalysisContext analysisContext, IMwdSlicingSettingFactory settingFactory)
        {
            _analysisContext = analysisContext;
            _settingFactory = settingFactory;
        }

        public async Task<Result<GetMwdResult>> Handle(GetMwdRequest request)
        {
            var tunnel = await _analysisContext.Tunnels.AsQueryable().SingleOrDefaultAsync(x => x.Id == request.TunnelId);
            if(tunnel == null)
            {
                return Result<GetMwdResult>.Error(Error.TunnelNotFound);
            }

            return MwdParameter.GetFromIndex(request.ParameterIndex).Fold(
                parameter => Handle(tunnel, request.StartSection, request.EndSection, parameter).ToOk(),
                () => Result<GetMwdResult>.Error(Error.NoSuchMwdParameterIndex)
            );
        }

        private GetMwdResult Handle(Tunnel tunnel, SectionNumber startSection, SectionNumber endSection, MwdParameter parameter)
        {
            // The query range is widened by 20 on each side: start 100 and end 120 fetch holes
            // from 80 to 140, while slicing still uses 100 to 120.
            var values = tunnel
                .GetMwdHoles(parameter, (double)startSection - 20, (double)endSection + 20)
                .ToList();

            var setting = values
                .GetReferenceSystemBounds()
                .Fold(_settingFactory.Create, _settingFactory.CreateDefault);

            var factory = new MwdSliceFactory(setting);

            return factory.CreateSlices(values, tunnel.TunnelLine, startSection, endSection)
                .Pipe(mwdValues => new GetMwdResult(mwdValues));

        }
    }
}
