/*
 * Reads an IREDES MWG stream into a flat IredesMwgLog. Parse lets the IREDES parser build the
 * document, then copies the equipment, header and hole fields into the log. Optional numbers
 * become Maybe values, the type text is mapped to GroutHoleType, and the compact data goes to
 * CreateSamples. CreateSamples maps each declared parameter name to its column position and splits
 * each sample's value text into doubles. It then picks named columns by position and leaves
 * Nothing for any parameter the log does not declare. An unrecognised MWG type name stops the
 * parse with an exception.
 */
using ValleVex.AcMath;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValleVex;
using Garvobex.Um.Core.Iredes;

namespace Garvobex.Um.Core.Parsers.Mwg
{
    public class IredesMwgLog
    {
        #region iredes logfile information
        public string? EquipmentManufacturer { get; set; }
        public string? EquipmentType { get; set; }
        public string? EquipmentSerialNumber { get; set; }
        public string? EquipmentSysVersion { get; set; }
        #endregion
        public DateTime StartLogTime { get; set; }
        public DateTime EndLogTime { get; set; }
        public Maybe<string> PlanIdRef { get; set; }
        public string HoleId { get; set; } = null!;
        public string HoleName { get; set; } = null!;
        public int SampleDistance { get; set; }
        public string WorkSite { get; set; } = null!;
        public string Section { get; set; } = null!;
        public GroutHoleType TypeOfMwg { get; set; }
        public Maybe<int> MeasureTime { get; set; }
        public Maybe<int> GinMax { get; set; }
        public Maybe<int> PMax { get; set; }
        public Maybe<int> VMax { get; set; }
        public double WCValue { get; set; }
        public IList<Sample> Samples { get; set; } = null!;
        public IList<string>? ImpactedHoleIds { get; set; }
    }

    public static class IredesMwgLogParser
    {
        public static IredesMwgLog Parse(System.IO.Stream stream)
        {
            var mwg = Iredes.Parser.Parse<Iredes.Mwg.DrMwg>(stream);

            var equipmentInfo = mwg.GenHead.Require(x => x.EquipmentInfo);
            var mwgHeader = mwg.CompactMwgData.MwgHeader;

            // Message for the exception raised when the header's type name matches no
            // GroutHoleType member.
            const string parseError = "Invalid type of MWG";

            // Type and water-cement value fail in different ways: an unknown TypeOfMwg name
            // throws, while WCValue falls back to 0 when its text isn't a number. WCValue is read
            // with invariant culture, so "0.45" gives 0.45 on any machine and "n/a" gives 0.
            var log = new IredesMwgLog
            {
                EquipmentManufacturer = equipmentInfo.EqpManufact,
                EquipmentType = equipmentInfo.EqpType,
                EquipmentSerialNumber = equipmentInfo.Require(x => x.EqpSerNo),
                EquipmentSysVersion = equipmentInfo.Require(x=>x.EqpSysVer),

                StartLogTime = mwg.StartLogTime,
                EndLogTime = mwg.EndLogTime,
                PlanIdRef = mwg.PlanIdRef.ToMaybe(),

                HoleId = mwg.MwgHoleId,
                HoleName = mwg.MwgHoleName,
                SampleDistance = mwg.SampleDistance,

                WorkSite = mwgHeader.WorkSite,
                Section = mwgHeader.Section,
                TypeOfMwg = EnumOperations.GetTypeFromName<GroutHoleType>(mwgHeader.TypeOfMwg)
                                .ValueOrDefault(() => throw new Exception(parseError)),

                MeasureTime = mwgHeader.MeasureTime.ToMaybe(),
                GinMax = mwgHeader.GinMax.ToMaybe(),
                PMax = mwgHeader.PMax.ToMaybe(),
                VMax = mwgHeader.VMax.ToMaybe(),
                WCValue = double.TryParse(mwgHeader.WCValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var validWCValue) ? validWCValue : default,

                Samples = CreateSamples(mwg.CompactMwgData),
                ImpactedHoleIds = mwg.CompactMwgData.Impact.ToHoleIds
            };

            return log;
        }
        static List<Garvobex.Um.Core.Parsers.Mwg.Sample> CreateSamples(Iredes.Mwg.CompactMwgData mwgData)
        {
            // Maps each parameter's Full name to its position in the header list. ToDictionary
            // throws on a duplicate key, so two parameters with the same full name make the whole
            // parse fail.
            var parameterIndices = mwgData.MwgParams.Parameters
                .Select((p, index) => new { Name = p.Full, Index = index })
                .ToDictionary(x => x.Name, x => x.Index);

            // Each sample's value text is trimmed and split on spaces, and empty pieces are
            // dropped so repeated spaces don't shift columns; " 1.5  2 0.25" gives [1.5, 2, 0.25].
            // Every piece must parse as an invariant-culture double, or double.Parse throws.
            return mwgData.Samples.Select(s => new
            {
                TimeTag = s.TimeTag,
                Values = s.Value.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToList()
            })
                .Select(x =>
                {
                    // Returns this sample's value at the parameter's column, or Nothing when the
                    // name isn't declared. With parameters [Pressure, Flow] and values [1.5, 2],
                    // Pressure is 1.5, Flow is 2 and Volume is Nothing. A sample with fewer values
                    // than a declared index throws from the list indexer.
                    Maybe<double> GetValueByName(string name) =>
                    parameterIndices.TryGetValue(name, out var index) ?
                        x.Values[index].ToJust() :
                        Maybe<double>.Nothing;

                    // Some properties read differently named columns: CurrentPercent comes from
                    // AdditCurrentPercent, and Lugeon and Gin come from the entries with the
                    // Option suffix.
                    return new Sample
                    {
                        Lugeon = GetValueByName("LugeonOption"),
                        Gin = GetValueByName("GINOption"),
                        AdditPercent = GetValueByName("AdditPercent"),
                        AdditPressure = GetValueByName("AdditPressure"),
                        AdditFlow = GetValueByName("AdditFlow"),
                        AdditVolume = GetValueByName("AdditVolume"),
                        CurrentPercent = GetValueByName("AdditCurrentPercent"),
                        Pressure = GetValueByName("Pressure"),
                        Flow = GetValueByName("Flow"),
                        Volume = GetValueByName("Volume"),
                        SampleDate = x.TimeTag
                    };
                })
                .ToList();
        }
    }

    /// <summary>
    /// One MWG measurement row. A value is Nothing when the log did not declare that parameter, and
    /// SampleDate holds the sample's time tag.
    /// </summary>
    public class Sample
    {
        public Maybe<double> Lugeon { get; set; }
        public Maybe<double> Gin { get; set; }
        public Maybe<double> AdditPercent { get; set; }
        public Maybe<double> AdditPressure { get; set; }
        public Maybe<double> AdditFlow { get; set; }
        public Maybe<double> AdditVolume { get; set; }
        public Maybe<double> CurrentPercent { get; set; }
        public Maybe<double> Pressure { get; set; }
        public Maybe<double> Flow { get; set; }
        public Maybe<double> Volume { get; set; }
        public DateTime SampleDate { get; set; }
    }
}
