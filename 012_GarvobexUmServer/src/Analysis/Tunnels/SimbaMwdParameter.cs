/*
 * Ties an index and parameter id to the Simba rig family and to a caller-supplied function that
 * GetSampleValue uses to read one number from a sample.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    using System;

    public class SimbaMwdParameter : MwdParameter
    {
        private readonly Func<SimbaMwdSample, double> _getValue;

        public SimbaMwdParameter(int index, Guid parameterId, Func<SimbaMwdSample, double> getValue)
            : base(index, parameterId, Garvobex.Um.Core.RigFamily.Simba)
        {
            _getValue = getValue;
        }

        public double GetSampleValue(SimbaMwdSample sample) => _getValue.Invoke(sample);
    }
}
