/*
 * Converts a quality log XML root into an IredesQualityLog with per-hole drilling results.
 * ParseWithoutErrorHandling resets the log and reads the general header, then the report id, log
 * times and plan reference, then the position quality block. Next it builds a table of GPS quality
 * values by hole id, and last it reads each HoleQualityData element. Each hole starts from the
 * common hole parser and gains its times, sequence, status, stop count, auto modes and optional
 * block values. It may then take its GPS quality from the table, and its penetration rate is
 * scaled when the equipment type indicator reports a PitViper. The log and the GPS table live in
 * fields shared by these steps, so their order matters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex.Extensions;
using ValleVex.Iredes.Entities;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public class IredesQualityLogParser : XElementParserBase<IredesQualityLog>, IIredesQualityLogParser
    {
        private readonly IIredesHeaderParser _iredesHeaderParser;
        private readonly IPositionDataParser _positionDataParser;
        private readonly IIredesQualityLogHoleParser _holeParser;
        private readonly IAutoModeParser _autoModeParser;
        private readonly EquipmentTypeIndicator _equipmentTypeIndicator;
        /// <summary>
        /// Maps hole id to GPS quality. ParseGpsQualityData builds it before ParseHoles, so
        /// ParseRocGpsValue can look up each hole.
        /// </summary>
        private Dictionary<string, GpsQuality> _rocGpsQualityValues;
        private IredesQualityLog _qualityLog;

        public IredesQualityLogParser(IIredesHeaderParser iredesHeaderParser,
            IPositionDataParser positionDataParser, IIredesQualityLogHoleParser holeParser,
            IAutoModeParser autoModeParser, EquipmentTypeIndicator equipmentTypeIndicator)
        {
            _iredesHeaderParser = iredesHeaderParser;
            _positionDataParser = positionDataParser;
            _holeParser = holeParser;
            _autoModeParser = autoModeParser;
            _equipmentTypeIndicator = equipmentTypeIndicator;
        }

        public override IredesQualityLog ParseWithoutErrorHandling(XElement rootElement)
        {
            RootElement = rootElement;
            _qualityLog = new IredesQualityLog();

            // The header must be read before the holes because the PitViper check reads
            // _qualityLog.Header, and the GPS table must exist before ParseHoles reads it.
            ParseIredesHeader();
            ParseQualityLogHeader();
            ParsePositionQuality();
            ParseGpsQualityData();
            ParseHoles();

            return _qualityLog;
        }

        private void ParseQualityLogHeader()
        {
            ParseReportId();
            ParseStartLogTime();
            ParseEndLogTime();
            ParsePlanIdRef();
        }

        private void ParseReportId()
        {
            _qualityLog.ReportId = RootElement.GetIredesElementValue("ReportId");
        }

        private void ParseStartLogTime()
        {
            var startLogTimeContent = RootElement.GetIredesElementValue("StartLogTime");
            _qualityLog.StartLogTime = startLogTimeContent.ParseInvariantDate();
        }


        private void ParseEndLogTime()
        {
            var endLogTimeContent = RootElement.GetIredesElementValue("EndLogTime");
            _qualityLog.EndLogTime = endLogTimeContent.ParseInvariantDate();
        }

        private void ParsePlanIdRef()
        {
            _qualityLog.DrillPlanIdReference = RootElement.GetIredesElementValue("PlanIdRef");
        }

        private void ParsePositionQuality()
        {
            var positionDataElement = RootElement.GetDrillRigElement("PositionQuality");
            _qualityLog.PositionData = _positionDataParser.ParseWithoutErrorHandling(positionDataElement);
        }

        private void ParseIredesHeader()
        {
            var genHeaderElement = RootElement.GetIredesElement("GenHead");
            _qualityLog.Header = _iredesHeaderParser.ParseWithoutErrorHandling(genHeaderElement);
        }

        private void ParseHoles()
        {
            // Each HoleQualityData element becomes one hole, added in document order.
            var holeQualityElements = RootElement.GetDrillRigElements("HoleQualityData");
            foreach (var holeQualityElement in holeQualityElements)
            {
                // The common parser creates the hole object, and the quality-specific values are
                // written onto it before it is added.
                var hole = ParseCommonHoleProperties(holeQualityElement);
                ParseQualityLogHoleProperties(holeQualityElement, hole);
                _qualityLog.AddHole(hole);
            }
        }

        private void ParseQualityLogHoleProperties(
            XElement holeQualityElement, IredesQualityLogHole hole)
        {
            hole.StartHoleTime = holeQualityElement.GetDrillRigChildElementValue("StartHoleTime").ParseInvariantDate();
            hole.EndHoleTime = holeQualityElement.GetDrillRigChildElementValue("EndHoleTime").ParseInvariantDate();
            hole.SequenceNumber = holeQualityElement.GetDrillRigChildElementValue("DrillSeq").ParseIntInvariant();
            hole.AveragePenetrationRateInMetersPerSecond =
                holeQualityElement.GetDrillRigChildElementValue("AvgPenetr").TryParseDoubleInvariant();
            hole.Status = holeQualityElement.GetDrillRigChildElementValue("Hstatus")
                .ParseEnum(DrilledHoleStatus.Unspecified);
            // A missing NumStops element reads as zero rather than failing the parse.
            hole.NumberOfStops = (holeQualityElement.GetDrillRigChildElementValue("NumStops") ?? "0").ParseIntInvariant();
            hole.DrilledInRock = holeQualityElement.GetDrillRigChildElementValue("DrilledInRock").ParseInvariantNullableDouble();

            ParseAutoModeProperties(holeQualityElement, hole);
            // ExtendedHoleStatus, when present in the optional block, overwrites the Hstatus read above, and
            // falls back to Unspecified when it cannot be parsed.
            ParseHoleOptions(holeQualityElement, hole);
            // Runs after the optional block, so a GPS table entry for this hole overrides any
            // GPSQuality set there.
            ParseRocGpsValue(hole);
            AdjustAveragePenetrationRateForPitVipers(hole);
        }

        private void ParseHoleOptions(XElement holeQualityElement, IredesQualityLogHole hole)
        {
            // The optional block lives under the "opt" namespace. Without it, the hole keeps the
            // values read so far.
            var holeOptionsElement = holeQualityElement.GetElement((XNamespace)"opt", "HoleData");
            if (holeOptionsElement is null)
            {
                return;
            }

            var gpsQualityPresent =
                holeOptionsElement.GetDrillRigChildElementValue("GPSQuality").ParseInvariantNullableInt();
            // Only a GPSQuality value present in the block replaces the hole's GpsQuality;
            // otherwise the existing value stays.
            if (gpsQualityPresent != null)
            {
                hole.GpsQuality = NormalizeGpsQuality((int)gpsQualityPresent);
            }


            hole.DrillBitId = holeOptionsElement.GetDrillRigChildElementValue("BitId");
            hole.OperatorName = holeOptionsElement.GetDrillRigChildElementValue("OperatorName");
            hole.TowerAngle = holeOptionsElement.GetDrillRigChildElementValue("TowerAngle").ParseInvariantNullableDouble();
            var extendedHoleStatus = holeOptionsElement.GetDrillRigChildElementValue("ExtendedHoleStatus");
            if (extendedHoleStatus != null)
            {
                hole.Status = extendedHoleStatus.ParseEnum(DrilledHoleStatus.Unspecified);
            }
        }

        /// <summary>
        /// Values up to 3 are cast straight to GpsQuality, so 2 gives (GpsQuality)2 and a negative
        /// number is cast as well. A value of 4 or more gives Unknown.
        /// </summary>
        private GpsQuality NormalizeGpsQuality(int gpsQualityValue) =>
            gpsQualityValue <= 3 ? (GpsQuality) gpsQualityValue : GpsQuality.Unknown;

        private void ParseAutoModeProperties(XElement holeQualityElement, IredesQualityLogHole hole)
        {
            var autoModeElement = holeQualityElement.GetDrillRigChildElement("AutoMode");

            // Without an AutoMode element, all five modes are set to Unspecified, overwriting
            // anything the hole parser may have set.
            if (autoModeElement is null)
            {
                hole.PositioningMode = AutoMode.Unspecified;
                hole.AnchoringMode = AutoMode.Unspecified;
                hole.CollaringMode = AutoMode.Unspecified;
                hole.DrillMode = AutoMode.Unspecified;
                hole.ActivationMode = AutoMode.Unspecified;
                return;
            }

            // Each mode child is looked up separately and passed to the auto mode parser whether
            // or not it was found.
            hole.PositioningMode = _autoModeParser.Parse(autoModeElement.GetDrillRigChildElement("PosMode"));
            hole.AnchoringMode = _autoModeParser.Parse(autoModeElement.GetDrillRigChildElement("AnchoringMode"));
            hole.CollaringMode = _autoModeParser.Parse(autoModeElement.GetDrillRigChildElement("CollaringMode"));
            hole.DrillMode = _autoModeParser.Parse(autoModeElement.GetDrillRigChildElement("DrillMode"));
            hole.ActivationMode = _autoModeParser.Parse(autoModeElement.GetDrillRigChildElement("ActivationMode"));
        }

        private IredesQualityLogHole ParseCommonHoleProperties(XElement holeQualityElement)
        {
            var holeElement = holeQualityElement.GetDrillRigChildElement("Hole");
            return _holeParser.Parse(holeElement);
        }

        private void AdjustAveragePenetrationRateForPitVipers(IredesQualityLogHole drilledHole)
        {
            if (!EquipmentTypeIsPitViper())
            {
                return;
            }

            // For PitViper equipment the rate is divided by 60, so 1.2 read from AvgPenetr becomes
            // 0.02.
            drilledHole.AveragePenetrationRateInMetersPerSecond /= 60;
        }

        private bool EquipmentTypeIsPitViper()
        {
            // A missing header or equipment type counts as not PitViper, so no scaling happens.
            var equipmentType = _qualityLog.Header?.EquipmentType;
            if (equipmentType is null)
            {
                return false;
            }

            return _equipmentTypeIndicator.IsPitViper(equipmentType);
        }

        private void ParseGpsQualityData()
        {
            var gpsQualityDataElements = RootElement.GetDrillRigElements("GpsQual");
            if (gpsQualityDataElements != null)
            {
                // ToDictionary throws if two GpsQual entries share a HoleId.
                _rocGpsQualityValues = gpsQualityDataElements.Select(ParseGpsQual)
                    .ToDictionary(x => x.Key, x => x.Value);
            }
        }

        private KeyValuePair<string, GpsQuality> ParseGpsQual(XElement gpsQualityDataElement)
        {
            // Both the HoleId and Qual children are read through .Value, so each GpsQual element
            // needs both.
            var holeId = gpsQualityDataElement.GetDrillRigChildElement("HoleId").Value;
            var value = gpsQualityDataElement.GetDrillRigChildElement("Qual").Value.ParseIntInvariant();
            var qValue = ConvertRocGpsQualityToGpsQuality(value);

            return new KeyValuePair<string, GpsQuality>(holeId, qValue);
        }

        private void ParseRocGpsValue(IredesQualityLogHole hole)
        {
            // Holes whose id is not in the table keep the GPS quality they already have.
            if (_rocGpsQualityValues.TryGetValue(hole.HoleId, out var value))
            {
                hole.GpsQuality = value;
            }
        }

        /// <summary>
        /// Unlike NormalizeGpsQuality, which casts the number, these codes are mapped case by case,
        /// so 1 gives Good here and 3 or -1 gives Unknown.
        /// </summary>
        private GpsQuality ConvertRocGpsQualityToGpsQuality(int value)
        {
            switch (value)
            {
                case 0:
                    return GpsQuality.Bad;
                case 1:
                    return GpsQuality.Good;
                case 2:
                    return GpsQuality.Marginal;
                default:
                    return GpsQuality.Unknown;
            }
        }
    }
}
