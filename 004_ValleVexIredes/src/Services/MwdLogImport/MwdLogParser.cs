    /*
     * Builds an IredesMwdLog from a measure-while-drilling document root. It first runs the header
     * parser on the same root and derives the drill method from the header's equipment info. It
     * then reads the log's identifying fields. Finally it appends samples from two layouts:
     * compact rows whose space-separated values follow a shared parameter list, and detailed
     * elements with one child per value. Compact samples are added before detailed ones, and
     * _mwdLog and _parameters are per-call state that the private steps read and fill in that
     * order.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using ValleVex.Extensions;
    using ValleVex.Iredes.Entities;
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Extensions;
    using ValleVex.Iredes.Services.ImportUtils;
    using ValleVex.Iredes.Services.IredesParsing;
    using ValleVex.Iredes.Services.QualityLogImport;
    using ValleVex.Utils;

    namespace ValleVex.Iredes.Services.MwdLogImport
    {
        public class MwdLogParser : XElementParserBase<IredesMwdLog>, IMwdLogParser
        {
            private readonly IIredesHeaderParser _iredesHeaderParser;
            private readonly IDrillMethodParser _drillMethodParser;
            private IredesMwdLog _mwdLog;
            private List<string> _parameters;

            /// <summary>
            /// Maps compact-data parameter codes to sample properties; the values of codes that are
            /// not in this table are skipped.
            /// </summary>
            private readonly Dictionary<string, Action<IredesMwdSample, double>> _parameterSetters =
                new Dictionary<string, Action<IredesMwdSample, double>>
                {
                    {"PR", (s, v) => s.PenetrationRate = v},
                    {"PP", (s, v) => s.PercussionPressure = v},
                    {"FP", (s, v) => s.FeedPressure = v},
                    {"DP", (s, v) => s.DampeningPressure = v},
                    {"RP", (s, v) => s.RotationPressure = v},
                    {"FLP", (s, v) => s.FlushPressure = v},
                };

            public MwdLogParser(IIredesHeaderParser iredesHeaderParser, IDrillMethodParser drillMethodParser)
            {
                _iredesHeaderParser = iredesHeaderParser;
                _drillMethodParser = drillMethodParser;
            }

            /// <summary>
            /// RootElement and _mwdLog must be set before the steps run, because each step reads
            /// the root and writes into the new log.
            /// </summary>
            public override IredesMwdLog ParseWithoutErrorHandling(XElement rootElement)
            {
                RootElement = rootElement;
                _mwdLog = new IredesMwdLog();

                ParseHeader();
                ParseMwdHeader();
                ParseMwdSamples();

                return _mwdLog;
            }

            private void ParseHeader()
            {
                // Reads the header from the same root element as the rest of the log.
                _mwdLog.Header = _iredesHeaderParser.ParseWithoutErrorHandling(RootElement);
                ParseDrillMethod();
            }

            private void ParseMwdHeader()
            {
                _mwdLog.ReportId = RootElement.GetIredesElementValue("ReportId");
                _mwdLog.StartLogTime = RootElement.GetIredesElementValue("StartLogTime").ParseInvariantDate();
                _mwdLog.EndLogTime = RootElement.GetIredesElementValue("EndLogTime").ParseInvariantDate();
                _mwdLog.DrillPlanId = RootElement.GetIredesElementValue("PlanIdRef");
                _mwdLog.HoleId = RootElement.GetDrillRigElementValue("MWDholeId");
                _mwdLog.HoleName = RootElement.GetDrillRigElementValue("MWDHoleName");
                _mwdLog.QualityLogId = RootElement.GetDrillRigElementValue("QualityReportIdRef");
                _mwdLog.SampleDistance = RootElement.GetDrillRigElementValue("SampleDistance").ParseInvariantDouble();
            }

            private void ParseDrillMethod()
            {
                // The drill method is set only when a header object was returned.
                if (_mwdLog.Header != null)
                {
                    _mwdLog.DrillMethod = _drillMethodParser.Parse(_mwdLog.Header.EquipmentInfo);
                }
            }

            private void ParseMwdSamples()
            {
                ParseCompactMwdData();
                ParseDetailedMwdData();
            }

            private void ParseCompactMwdData()
            {
                var samples = RootElement.GetDrillRigElements("Samples");
                // The parameter names are collected once per document, and their document order
                // gives the meaning of each position in every compact sample.
                _parameters = RootElement.GetDrillRigElements("Parameter")
                                                     .Select(x => x.Value)
                                                     .ToList();

                foreach (var sample in samples)
                {
                    var mwdSample = ParseCompactMwdDataSample(sample);
                    _mwdLog.AddSample(mwdSample);
                }
            }

            private IredesMwdSample ParseCompactMwdDataSample(XElement sampleElement)
            {
                // Time and depth come from attributes on the row element, not from the value list.
                var sample = new IredesMwdSample
                {
                    Time = sampleElement.GetAttributeValue("TimeTag").ParseInvariantDate(),
                    Depth = sampleElement.GetAttributeValue("DepthTag").ParseInvariantDouble()
                };

                // Positions are matched by index. With the parameters PR, XX and FP and the text
                // "1.5  2 3.0", the empty entry from the double space is dropped, PR becomes 1.5,
                // XX has no setter so 2 is not parsed, and FP becomes 3.0.
                var parameterValues = sampleElement.Value.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

                for (var i = 0; i < _parameters.Count; i++)
                {
                    var parameter = _parameters[i];
                    if (_parameterSetters.ContainsKey(parameter))
                    {
                        _parameterSetters[parameter](sample, parameterValues[i].ParseInvariantDouble());
                    }
                }

                return sample;
            }

            private void ParseDetailedMwdData()
            {
                var samples = RootElement.GetDrillRigElements("DetailedMWDdata");

                foreach (var sample in samples)
                {
                    var mwdSample = ParseDetailedMwdDataSample(sample);
                    _mwdLog.AddSample(mwdSample);
                }
            }

            /// <summary>
            /// Detailed samples set properties such as rotation speed, flush flow, feed force and
            /// torque, while compact samples can set only the properties named in
            /// _parameterSetters.
            /// </summary>
            private IredesMwdSample ParseDetailedMwdDataSample(XElement sampleElement)
            {
                var sample = new IredesMwdSample
                {
                    Time = sampleElement.GetDrillRigChildElementValue("TimeTag").ParseInvariantDate(),
                    Depth = ParseDepthOrLength(sampleElement),
                    PenetrationRate = sampleElement.GetDrillRigChildElementValue("PenetrRate").ParseInvariantDouble(),
                    RotationSpeed = sampleElement.GetDrillRigChildElementValue("RotSpeed").ParseInvariantDouble(),
                    FlushFlow = sampleElement.GetDrillRigChildElementValue("FlushFlow").ParseInvariantDouble(),
                    FeedForce = sampleElement.GetDrillRigChildElementValue("FeedForce").ParseInvariantDouble(),
                    RotationTorque = sampleElement.GetDrillRigElementValue("RotationTorque").ParseInvariantDouble()
                };

                return sample;
            }

            /// <summary>
            /// DepthTag is used unless it parses to a value within epsilon of zero, in which case
            /// LengthTag is read instead. A DepthTag of 0 with a LengthTag of 12.5 gives 12.5, and
            /// if both are zero the result is LengthTag's value.
            /// </summary>
            private double ParseDepthOrLength(XElement sampleElement)
            {
                var value = sampleElement.GetDrillRigChildElementValue("DepthTag").ParseInvariantDouble();
                if (value.IsWithinEpsilonOf(0))
                {
                    value = sampleElement.GetDrillRigChildElementValue("LengthTag").ParseInvariantDouble();
                }

                return value;
            }
        }
    }
