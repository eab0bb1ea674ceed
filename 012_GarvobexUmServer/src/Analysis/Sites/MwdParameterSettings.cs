/*
 * Holds the display settings for one MWD parameter: optional lower and upper bounds on valid
 * values, plus either one simple color range or a list of advanced color ranges. UseAdvancedColors
 * records which public constructor built the object. The MwdParameter itself is not kept; only its
 * ParameterId and RigFamily are copied.
 */
using ValleVex;
using ValleVex.ManagerUtils;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public class MwdParameterSettings : Entity
    {
        /// <summary>
        /// Defaults to BoomerPercussivePressure with no valid bounds and a 0 to 0 simple color
        /// range.
        /// </summary>
        protected MwdParameterSettings() : this(MwdParameter.BoomerPercussivePressure, (Maybe<double>.Nothing, Maybe<double>.Nothing), new Range(0.0, 0.0))
        {
        }

        /// <summary>
        /// Starts as an empty list, so objects in simple mode have an empty list here and not null.
        /// </summary>
        public virtual List<MwdColorRange> MwdColorRanges { get; private set; } = new List<MwdColorRange>();
        /// <summary>
        /// Starts at 0 to 0, so objects in advanced mode still have a non-null simple range.
        /// </summary>
        public Range SimpleColorRange { get; private set; } = new Range(0.0, 0.0);

        public MwdParameterSettings(MwdParameter parameter, (Maybe<double>, Maybe<double>) validRange, Range colorRange)
        {
            MwdRawParameterId = parameter.ParameterId;
            RigFamily = parameter.RigFamily;
            (ValidMin, ValidMax) = validRange;
            UseAdvancedColors = false;
            SimpleColorRange = colorRange;
        }

        public MwdParameterSettings(MwdParameter parameter, (Maybe<double>, Maybe<double>) validRange, List<MwdColorRange> colorRanges)
        {
            MwdRawParameterId = parameter.ParameterId;
            RigFamily = parameter.RigFamily;
            (ValidMin, ValidMax) = validRange;
            UseAdvancedColors = true;
            MwdColorRanges = colorRanges;
        }

        public Guid? MwdRawParameterId { get; private set; }
        public RigFamily RigFamily { get; private set; }
        public bool UseAdvancedColors { get; private set; }

        /// <summary>
        /// Each bound is stored as a nullable double and converted to and from Maybe with ToMaybe
        /// and ToNullable whenever it is read or written.
        /// </summary>
        private double? _validMin;
        public Maybe<double> ValidMin
        {
            get => _validMin.ToMaybe();
            private set => _validMin = value.ToNullable();
        }

        private double? _validMax;
        public Maybe<double> ValidMax
        {
            get => _validMax.ToMaybe();
            private set => _validMax = value.ToNullable();

        }
    }
}
