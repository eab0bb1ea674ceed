/*
 * Shape of the result returned by the MWD color settings query: a list of ParameterSetting, each
 * holding a parameter index, a valid value range and its color ranges. ColorRange pairs a start
 * color and an end color with a value Range, and both constructors build that Range from two
 * doubles.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings
{
    public class GetMwdColorSettingsResult
    {
        public GetMwdColorSettingsResult(IReadOnlyList<ParameterSetting> parameterSettings)
        {
            ParameterSettings = parameterSettings;
        }

        public IReadOnlyList<ParameterSetting> ParameterSettings { get; set; }

        public class ParameterSetting
        {
            public ParameterSetting(
                int parameterIndex,
                double validMin,
                double validMax,
                IReadOnlyList<ColorRange> ranges)
            {
                ParameterIndex = parameterIndex;
                Ranges = ranges;
                // The bounds are stored as given, in any order.
                ValidRange = new Range(validMin, validMax);
            }

            public int ParameterIndex { get; set; }
            public Range ValidRange { get; set; }
            public IReadOnlyList<ColorRange> Ranges { get; set; }
        }

        public class ColorRange
        {
            public ColorRange(
                Color colorStart,
                Color colorEnd,
                double rangeStart,
                double rangeEnd)
            {
                ColorStart = colorStart;
                ColorEnd = colorEnd;
                Range = new Range(rangeStart, rangeEnd);
            }

            /// <summary>
            /// As the handler builds them, ColorStart belongs to Range.Min and ColorEnd to
            /// Range.Max; equal colors mean a solid band.
            /// </summary>
            public Color ColorStart { get; set; }
            public Color ColorEnd { get; set; }
            public Range Range { get; set; }
        }

        public class Range
        {
            public Range(double min, double max)
            {
                Min = min;
                Max = max;
            }

            public double Min { get; set; }
            public double Max { get; set; }
        }
    }
}
