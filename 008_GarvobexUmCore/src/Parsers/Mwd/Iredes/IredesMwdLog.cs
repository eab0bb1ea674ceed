/*
 * Holds one MWD log as header values plus two lists that only grow. Callers set the properties and
 * append parameters and samples through the two Add methods. Readers get enumerable views over
 * those same lists, so later additions show up in any view they already hold.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Parsers.Mwd.Iredes
{
    public class IredesMwdLog
    {
        /// <summary>
        /// Both lists are created once in the constructor, and nothing here replaces or clears
        /// them; AddRange only appends.
        /// </summary>
        private readonly List<IredesMwdParameter> _parameters;
        private readonly List<IredesMwdSample> _mwdSamples;

        public IredesMwdLog()
        {
            _parameters = new List<IredesMwdParameter>();
            _mwdSamples = new List<IredesMwdSample>();
        }

        #region Iredes header information
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }
        #endregion

        public string QualityReportIdReference { get; set; } = null!;
        public string MwdHoleId { get; set; } = null!;
        public double SampleDistance { get; set; }
        public RigFamily RigFamily { get; set; }
        public IEnumerable<IredesMwdParameter> Parameters => _parameters;
        public IEnumerable<IredesMwdSample> MwdSamples => _mwdSamples;
        public string RigSerial { get; set; } = null!;

        public void AddParameters(IEnumerable<IredesMwdParameter> parameters)
        {
            _parameters.AddRange(parameters);
        }

        public void AddSamples(IEnumerable<IredesMwdSample> samples)
        {
            _mwdSamples.AddRange(samples);
        }
    }
}
