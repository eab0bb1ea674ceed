/*
 * Reads an IREDES MWD document from a seekable stream by parsing it twice: first as a header to
 * get its version string, then as the document type for that version. Each version path turns its
 * compact samples into IredesMwdSample objects, each holding a time, a depth and the remaining
 * numeric values. CreateMwdLog then copies the rig and log metadata, the parameters and the
 * samples into one IredesMwdLog. The three paths differ only in where they take time and depth
 * from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvobex.Um.Core.Iredes.Common;
using ValleVex;
using Garvobex.Um.Core.Iredes;
using Garvobex.Um.Core.Iredes.DrMwd;

namespace Garvobex.Um.Core.Parsers.Mwd.Iredes
{
    public static class IredesMwdLogParser
    {
        public static IredesMwdLog Parse(Stream stream)
        {
            // Rewinding before each parse lets both the header read and the full read start at the
            // beginning, so the stream must support seeking.
            stream.Seek(0, SeekOrigin.Begin);
            var head = Garvobex.Um.Core.Iredes.Parser.Parse<DrMwdHeader>(stream).GenHead;

            stream.Seek(0, SeekOrigin.Begin);
            // Only the exact strings V 1.2AC and V 1.2 select the newer formats; every other value
            // goes to the 1.0 parser.
            return  head.IrVersion switch   {
                "V 1.2AC" => ParseIredes12Ac(stream),
                "V 1.2" => ParseIredes12(stream),
                _ => ParseIredes10(stream)
            };
        }

        private static IredesMwdLog ParseIredes12Ac(Stream stream)
        {
            var mwdLog = Garvobex.Um.Core.Iredes.Parser.Parse<Garvobex.Um.Core.Iredes.DrMwd.Iredes12Ac.DrMwd>(stream);
            // In this format the first number in each sample's content is the depth and the rest
            // are readings, so "1.25 40 120" gives depth 1.25 and values 40 and 120.
            var compactMwdLog = mwdLog.Require(x => x.CompactMwdData);
            var samples = compactMwdLog.Samples
                .Select(s => new
                {
                    s.Val.TimeTag,
                    Values = GetValues(s.Val.Content)
                })
                .Select(s => new IredesMwdSample
                {
                    TimeTag = s.TimeTag,
                    DepthTag = s.Values.First(),
                    Values = s.Values.Skip(1)
                });

            // samples is still a deferred query here; its strings are parsed only when it is
            // enumerated.
            return CreateMwdLog(mwdLog, compactMwdLog.MwdParams, samples);
        }

        private static IredesMwdLog ParseIredes12(Stream stream)
        {
            var mwdLog = Garvobex.Um.Core.Iredes.Parser.Parse<Garvobex.Um.Core.Iredes.DrMwd.Iredes12.DrMwd>(stream);
            var compactMwdLog = mwdLog.Require(x => x.CompactMwdData);
            // Same layout as 1.2AC, except that the time comes from TiStamp.
            var samples = compactMwdLog.Samples
                .Select(s => new
                {
                    s.TiStamp,
                    Values = GetValues(s.Val.Content)
                })
                .Select(s => new IredesMwdSample
                {
                    TimeTag = s.TiStamp,
                    DepthTag = s.Values.First(),
                    Values = s.Values.Skip(1)
                });

            return CreateMwdLog(mwdLog, compactMwdLog.MwdParams, samples);
        }

        private static IredesMwdLog ParseIredes10(Stream stream)
        {
            var mwdLog = Garvobex.Um.Core.Iredes.Parser.Parse<Garvobex.Um.Core.Iredes.DrMwd.Iredes10.DrMwd>(stream);
            var compactMwdLog = mwdLog.Require(x => x.CompactMwdData);
            // Version 1.0 keeps depth in its own DepthTag field, so every number in Val is a
            // reading.
            var samples = compactMwdLog.Samples
                .Select(s => new IredesMwdSample
                {
                    TimeTag = s.TimeTag,
                    DepthTag = s.DepthTag.ParseDoubleInvariant(),
                    Values = GetValues(s.Val)
                });

            return CreateMwdLog(mwdLog, compactMwdLog.MwdParams, samples);
        }

        /// <summary>
        /// Splits on spaces, drops empty entries and parses with the invariant culture, so "1.5  2"
        /// gives 1.5 and 2.
        /// </summary>
        private static List<double> GetValues(string values)
            => values.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.ParseDoubleInvariant()).ToList();

        private static IredesMwdLog CreateMwdLog<TCompactData>(DrMwd<TCompactData> log, MwdParams mwdParams, IEnumerable<IredesMwdSample> samples)
        {
            var rigInfo = log.GenHead.Require(head => head.EquipmentInfo);

            var mwd = new IredesMwdLog
            {
                RigSerial = rigInfo.Require(info => info.EqpSerNo),
                RigFamily = rigInfo.EqpType.GetTypeFromName<RigFamily>().ValueOrDefault(RigFamily.Unknown),
                QualityReportIdReference = log.QualityReportIdRef.ValueOrDefault(),
                StartLogTime = log.StartLogTime,
                EndLogTime = log.EndLogTime,
                MwdHoleId = log.MwdHoleId,
                SampleDistance = log.Require(x => x.SampleDistance).Pipe(d => d.ParseDoubleInvariant()),
            };

            mwd.AddParameters(CreateParameters(mwdParams));
            mwd.AddSamples(samples);

            return mwd;
        }

        /// <summary>
        /// LengthTag is left out, because depth travels in each sample's DepthTag and not in its
        /// Values.
        /// </summary>
        private static IEnumerable<IredesMwdParameter> CreateParameters(MwdParams mwdParams)
            => mwdParams.Parameters
                        .Where(p => p.Full != "LengthTag")
                        .Select(p => new IredesMwdParameter { Unit = p.Unit, FullName = p.Full, ShortName = p.Value });

    }
}
