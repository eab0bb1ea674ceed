/*
 * Builds the MWD color configuration for one site. Handle loads the site with only the parameter
 * settings that name a raw parameter, and returns SiteNotFound if the site is missing. It turns
 * each setting into a ParameterSetting, whose color ranges come either from the stored advanced
 * list or from a two-band split of the simple range.
 */
using ValleVex;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings
{
    public class GetMwdColorSettingsHandler : IGetMwdColorSettingsHandler
    {
        private readonly AnalysisContext _context;

        public GetMwdColorSettingsHandler(AnalysisContext context)
        {
            _context = context;
        }

        public async Task<Result<GetMwdColorSettingsResult>> Handle(
            Guid siteId)
        {
            // The filtered Include loads only settings that have a MwdRawParameterId, which is
            // what lets the Select below apply the ! operator to that id. SingleOrDefaultAsync
            // throws if more than one site has this id.
            var site = await _context.Sites
                .Include(s => s.MwdParameterSettings.Where(settings => settings.MwdRawParameterId != null))
                .SingleOrDefaultAsync(s => s.Id == siteId);
            if (site == null)
            {
                return Result<GetMwdColorSettingsResult>.Error(Error.SiteNotFound);
            }

            return site.MwdParameterSettings
                .Select(s => MwdParameter.GetFromId(s.MwdRawParameterId!.Value)
                    .Map(parameter => new GetMwdColorSettingsResult.ParameterSetting(
                        parameter.Index,
                        s.ValidMin.ValueOrDefault(double.MinValue),
                        s.ValidMax.ValueOrDefault(double.MaxValue),
                        s.UseAdvancedColors ? CreateAdvancedColorRanges(s) : CreateSimpleColorRanges(s))))
                .Choose(settings => settings)
                .Pipe(settings => new GetMwdColorSettingsResult(settings.ToList()))
                .ToOk();
        }

        /// <summary>
        /// Each stored range becomes one solid band, because the same RGB color is used as both the
        /// start and the end color.
        /// </summary>
        private static IReadOnlyList<GetMwdColorSettingsResult.ColorRange> CreateAdvancedColorRanges(MwdParameterSettings settings)
            => settings.MwdColorRanges.Select(colorRange => new GetMwdColorSettingsResult.ColorRange(
                GetColor(colorRange),
                GetColor(colorRange),
                colorRange.Range.Min,
                colorRange.Range.Max)).ToList();

        private static IReadOnlyList<GetMwdColorSettingsResult.ColorRange> CreateSimpleColorRanges(MwdParameterSettings settings)
        {
            var range = settings.SimpleColorRange;
            // Splits the span at its midpoint into a green-to-yellow lower half and a
            // yellow-to-red upper half. For example, Min 10 and Max 30 give a middle of 20, so the
            // bands are 10–20 and 20–30.
            double middleRangeValue = (range.Max + range.Min) / 2;
            return new List<GetMwdColorSettingsResult.ColorRange>
            {
                new GetMwdColorSettingsResult.ColorRange(Color.Green, Color.Yellow, range.Min, middleRangeValue),
                new GetMwdColorSettingsResult.ColorRange(Color.Yellow, Color.Red, middleRangeValue, range.Max)
            };
        }

        private static Color GetColor(MwdColorRange colorRange)
            => new Color(colorRange.ColorRed, colorRange.ColorGreen, colorRange.ColorBlue);
    }
}
