/*
 * Pairs a Boomer MWD parameter's index and id with a function that reads that parameter's value
 * from one sample.
 */
using System;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class BoomerMwdParameter : MwdParameter
    {
        private readonly Func<BoomerMwdSample, double> _getValue;

        public BoomerMwdParameter(int index, Guid parameterId, Func<BoomerMwdSample, double> getValue) : base(index, parameterId, RigFamily.Boomer)
        {
            _getValue = getValue;
        }

        /// <summary>
        /// Applies the stored selector; ToParameterHole calls it for each parsed sample.
        /// </summary>
        public double GetSampleValue(BoomerMwdSample sample)
        {
            return _getValue(sample);
        }
    }
}
