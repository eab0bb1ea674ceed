/*
 * Reads an IREDES drill quality document from a stream and turns it into an IredesQualityLog. The
 * public Parse deserializes the stream into a DrpQual first. Private overloads then take the
 * navigation transform from the optional position quality element, read header fields from
 * equipment info, reference data and the report id, and map every hole node. ParseHole relies on
 * small helpers for options, bolt data, auto mode, hole status and timing text. Most optional
 * elements fall back to empty strings, zero, an old default date or an enum default, but a
 * duration that fails the pattern throws.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using Logic = ValleVex.Logic;
using ValleVex.Utils;
using Garvobex.Um.Core.Iredes;
using Garvobex.Um.Core.Iredes.Common;
using Garvobex.Um.Core.Iredes.DrillRig;
using Garvobex.Um.Core.Iredes.DrpQual;
using Garvobex.Um.Core.Navigation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garvobex.Um.Core.Parsers.QualityLog.Iredes
{
  public static class IredesQualityLogParser
  {
    public static IredesQualityLog Parse(string filePath, Stream stream)
    {
      // The stream is fully deserialized here; the file path is used only to fill LogFilename.
      return Parse(Parser.Parse<DrpQual>(stream), filePath);
    }

    private static IredesQualityLog Parse(DrpQual log, String filePath)
    {
      // PositionQuality is a single optional element, so the list holds one entry or none; an
      // empty list later turns into NavigationData.Identity.
      var navigationDataList = log.PositionQuality.Fold(
        quality => ParseIredesNavigationData(quality.CoordSystem).AsList(),
        () => new List<NavigationData>());

      return Parse(filePath, log, navigationDataList);
    }
    
    private static NavigationData ParseIredesNavigationData(CoordSystem coordSystem)
    {
      var i = 0;
      var rotationMatrix = new AcMatrix(3, 3);
      var translationVector = new AcPoint();
      // TMatrix columns are taken in order: the first three become rotation columns 0 to 2, the
      // fourth becomes the translation, and any further columns are ignored.
      foreach (var col in coordSystem.TMatrix.Col)
      {
        if (i <= 2)
        {
          rotationMatrix[0, i] = col.X;
          rotationMatrix[1, i] = col.Y;
          rotationMatrix[2, i] = col.Z;
        }
        else if (i == 3)
        {
          translationVector.X = col.X;
          translationVector.Y = col.Y;
          translationVector.Z = col.Z;
        }
        i++;
      }

      // The rotation's columns 1 and 2 are swapped before storing, so the second column read from
      // the file ends up as the third column of the result.
      var switched = rotationMatrix.SwitchColumns(1, 2);

      return new NavigationData
      {
        RotationMatrix = switched,
        TranslationVector = translationVector
      };
    }

    private static IredesQualityLog Parse(string filePath, DrpQual log, IList<NavigationData> navigationDataCollection)
    {
      // Without EquipmentInfo all three values are empty; otherwise EqpType is always present and
      // trimmed, while version and serial default to an empty string.
      var (equipmentType, rcsVersion, rigSerial) = log.GenHead.EquipmentInfo.Fold(
        info => (
          equipmentType: info.EqpType.Trim(),
          rcsVersion: info.EqpSysVer.ValueOrDefault("").Trim(),
          rigSerial: info.EqpSerNo.ValueOrDefault("").Trim()),
        () => (equipmentType: "", rcsVersion: "", rigSerial: ""));

      // Only the first LaserRef entry is used; with none, the laser filename is empty.
      var (tunnelFilename, laserFilename) = log.ReferenceData.Fold(
        refData => (
          tunnelFilename: refData.TunLineRef.ValueOrDefault("").Trim(),
          laserFilename: refData.LaserRef.FirstOrNothing().ValueOrDefault("").Trim()),
        () => (tunnelFilename: "", laserFilename: ""));
      
      // The trimmed report id is reused below to derive SectionNumber.
      var reportId = log.ReportId.Trim();

      // SectionNumber is the report id parsed as an invariant double and divided by 1000; "12500"
      // gives 12.5, and text that does not parse gives 0. RcsVersion is kept only if it contains
      // "RCS" in that exact case. The last navigation entry wins, or identity when there is none.
      return new IredesQualityLog
      {
        ReportId = reportId,
        SectionNumber = StringExtensions.TryParseDoubleInvariant(reportId, 0)/1000,
        RcsVersion = rcsVersion.Contains("RCS") ? rcsVersion : "",
        RigSerial = rigSerial,
        TunnelFilename = tunnelFilename,
        LaserFilename = laserFilename,
        DrillPlanIdRef = log.PlanIdRef.ValueOrDefault("").Trim(),
        DrillPlanNameRef = log.PlanNameRef.ValueOrDefault("").Trim(),
        SetupType = log.PositionQuality.Fold(quality => quality.SetUpType, () => ""),
        EquipmentType = equipmentType,
        LogFilename = Path.GetFileName(filePath),
        StartLogDate = log.StartLogTime,
        EndLogDate = log.EndLogTime,
        Holes = ParseRoundLogHoles(log),
        RigFamily = equipmentType.Pipe(x => GetTypeFromName(x, RigFamily.Unknown)),
        NavigationData = 
          navigationDataCollection.IsEmpty()
            ? NavigationData.Identity
            : navigationDataCollection[navigationDataCollection.Count - 1]
      };
    }

    /// <summary>
    /// A missing DrillQuality element yields an empty hole list rather than null.
    /// </summary>
    private static List<IredesQualityLogHole> ParseRoundLogHoles(DrpQual log)
    {
      return log
        .DrillQuality.Fold(x => x.HoleQualityData, () => new List<HoleQualityData>())
        .Select(ParseHole)
        .ToList();
    }

    private static IredesQualityLogHole ParseHole(HoleQualityData holeNode)
    {
      var hole = holeNode.Hole;
      // Missing timing data leaves both texts empty, which the duration helper turns into 0
      // seconds.
      var (percussionTime, drillTime) = holeNode.HoleTimingData.Fold(
        timingData => (
          percussionTime: timingData.TimePerc.ValueOrDefault(""),
          drillTime: timingData.TimeDrill.ValueOrDefault("")),
        () => (
          percussionTime: "",
          drillTime: ""));

      // BoomId is turned into a zero-based index, so "1" gives 0. AvgPenetr is multiplied by 60,
      // so 0.5 gives 30. Missing start and end times become AcEnvironment.DefaultOldDateTime.
      return new IredesQualityLogHole
      {
        HoleId = hole.HoleId,
        HoleName = hole.HoleName.ValueOrDefault(""),
        StartPoint = hole.StartPoint.Pipe(p => new AcPoint(p.PointX, p.PointY, p.PointZ)),
        EndPoint = hole.EndPoint.Pipe(p => new AcPoint(p.PointX, p.PointY, p.PointZ)),
        HoleType = hole.TypeOfHole.ValueOrDefault("").Pipe(x => GetTypeFromName(x, HoleType.Others)),    
        BitType = hole.DrBitType.ValueOrDefault("").Pipe(x => GetTypeFromName(x, BitType.Others)),
        DrillBitDiameter = hole.DrillBitDia.ValueOrDefault(Logic.Parser.Double),
        HoleOptions = ParseHoleOptions(holeNode),
        RollAngle = hole.RollAngle.ValueOrDefault(Logic.Parser.Double),
        BoomIndex = holeNode.BoomId.ValueOrDefault(boomId => Logic.Parser.Int(boomId) - 1),
        PercussionTime = GetSecondsFromXmlDurationOrDate(percussionTime),
        DrillTime = GetSecondsFromXmlDurationOrDate(drillTime),
        HoleStartDate = holeNode.StartHoleTime.ValueOrDefault(AcEnvironment.DefaultOldDateTime),
        HoleEndDate = holeNode.EndHoleTime.ValueOrDefault(AcEnvironment.DefaultOldDateTime),
        AutoType = GetAutoTypeIdFromAutoModeElement(holeNode.AutoMode),
        PenetrationRate = holeNode.AvgPenetr.ValueOrDefault(x => Logic.Parser.Double(x) * 60),
        HoleStatus = holeNode.Hstatus.ValueOrDefault("").Pipe(GetHoleStatusIdFromName),
        BoltInformation = holeNode.BoltInformation.Fold(ParseBoltInformation, () => new BoltInformation()),
        NumberOfStops = holeNode.NumStops.ValueOrDefault(0)
      };
    }

    private static BoltInformation ParseBoltInformation(Garvobex.Um.Core.Iredes.DrpQual.BoltInformation info)
    {
      return new BoltInformation
      {
        BoltType = info.BoltType,
        BoltLength = info.BoltLength,
        GroutWaterRatio = info.GroutWaterRatio.ValueOrDefault(Logic.Parser.Double),
        BoltInstallationStart = info.BoltInstStart,
        BoltInstallationStop = info.BoltInstStop,
        BoltMaterial = info.BoltMaterial.ValueOrDefault("")
      };
    }

    private static RoundLogHoleOptions ParseHoleOptions(HoleQualityData holeNode)
    {
      // Each void limit is split into a nullable numeric value and a unit string, with the unit
      // defaulting to empty; without HoleOptions all options keep their defaults.
      return holeNode
        .Hole.HoleOptions.Fold(
          o => new RoundLogHoleOptions
          {
            DrillBitNumber = o.DrillBitNumber.ToNullable(),
            NoOfDetectedVoids = o.NoOfDetectedVoids.ToNullable(),
            VoidDetectionPenetrationLimit = o.VoidDetectionPenetrLimit.ValueOrDefault(x => (double?)Logic.Parser.Double(x.Value)),
            VoidDetectionPenetrationUnit = o.VoidDetectionPenetrLimit.ValueOrDefault(x => x.Unit, ""),
            VoidDetectionSizeLimit = o.VoidDetectionSizeLimit.ValueOrDefault(x => (double?)Logic.Parser.Double(x.Value)),
            VoidDetectionSizeUnit = o.VoidDetectionSizeLimit.ValueOrDefault(x => x.Unit, ""),
            ExpandStatus = o.ExpandStatus.ToNullable(),
            InjectedMass = o.InjectedMass.ValueOrDefault(x => (double?)Logic.Parser.Double(x)),
            NoOfRecinCartridgeType1 = o.NoOfRecinCartridgeType1.ToNullable(),
            NoOfRecinCartridgeType2 = o.NoOfRecinCartridgeType2.ToNullable(),
          },
          () => new RoundLogHoleOptions());
    }

    private static AutoType GetAutoTypeIdFromAutoModeElement(MaybeElement<AutoMode> autoModeNode)
    {
      // A hole without an AutoMode element counts as Manual.
      return autoModeNode.Fold(GetAutoType, () => AutoType.Manual);

      AutoType GetAutoType(AutoMode mode)
      {
        var posMode = mode.PosMode;
        var anchoringMode = mode.AnchoringMode;
        var collaringMode = mode.CollaringMode;
        var drillMode = mode.DrillMode;
        var activationMode = mode.ActivationMode;

        // When all five mode texts are empty, the result is Autonomous before any flag is checked.
        if (
          posMode == "" && 
          anchoringMode == "" && 
          collaringMode == "" &&
          drillMode == "" && 
          activationMode == "")
        {
          return AutoType.Autonomous;
        }

        // A flag is set only for "1" or "true" in any letter case; any other text, or a missing
        // flag, counts as off.
        bool posm = posMode == "1" || posMode?.ToUpper() == "TRUE";
        bool anchm = anchoringMode == "1" || anchoringMode?.ToUpper() == "TRUE";
        bool collm = collaringMode == "1" || collaringMode?.ToUpper() == "TRUE";
        bool drillm = drillMode == "1" || drillMode?.ToUpper() == "TRUE";
        bool actm = activationMode == "1" || activationMode?.ToUpper() == "TRUE";

        // The flags are matched against fixed patterns. For example, drill and collaring on with
        // the rest off gives OneHoleAuto, and adding anchoring gives DrillAutoDrill. Activation
        // never appears as on in these patterns, so any set activation flag falls through to
        // Autonomous.
        if (!posm && !drillm && !collm && !anchm && !actm)
        {
          return AutoType.Manual;
        }
        if (!posm && drillm && collm && !anchm && !actm)
        {
          return AutoType.OneHoleAuto;
        }
        if (!posm && drillm && collm && anchm && !actm)
        {
          return AutoType.DrillAutoDrill;
        }
        if (posm && !drillm && !collm && !anchm && !actm)
        {
          return AutoType.SemiAutoPos;
        }
        if (posm && drillm && collm && anchm && !actm)
        {
          return AutoType.DrillAutoPosDrill;
        }
        // Any flag combination that matches none of the patterns above is also reported as
        // Autonomous.
        return AutoType.Autonomous;

      }
    }

    private static T GetTypeFromName<T>(string name, T defaultValue) where T : struct
    {
      // The name is resolved through EnumOperations; a name that does not resolve, including an
      // empty one, yields the given default.
      return EnumOperations.GetTypeFromName<T>(name).Fold(x => x, () => defaultValue);
    }

    private static HoleStatus GetHoleStatusIdFromName(string name)
    {
      // "SUCCESS" and "DRILLED" in any letter case count as Success and "FAIL" as Fail; any other
      // text, including empty, gives Undrilled.
      if (name.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase) || 
        name.Equals("DRILLED", StringComparison.InvariantCultureIgnoreCase))
      {
        return HoleStatus.Success;
      }

      return name.Equals("FAIL", StringComparison.InvariantCultureIgnoreCase) ? 
        HoleStatus.Fail : HoleStatus.Undrilled;
    }

    private static int GetSecondsFromXmlDurationOrDate(string xmlDate)
    {
      // Empty or whitespace-only text means no timing and gives 0.
      if (xmlDate.Trim() == string.Empty)
      {
        return 0;
      }

      // Text not starting with "P" is read as a date-time, and only its time of day is counted;
      // 01:02:03 gives 3723 seconds whatever the date.
      if (!xmlDate.StartsWith("P", StringComparison.InvariantCultureIgnoreCase))
      {
        var date = Logic.Parser.DateTime(xmlDate);
        return date.Second + date.Minute * 60 + date.Hour * 60 * 60;
      }

      // The duration may hold hours, minutes and seconds, each optional; "PT1H2M3S" gives 3723,
      // "PT2M3S" gives 123, and any fraction of a second is dropped.
      var match = Regex.Match(xmlDate.Trim(), @"^PT(?:(?<Hours>\d+)H)?(?:(?<Minutes>\d+)M)?(?:(?<Seconds>\d+)(?:\.\d+)?S)?$");
      // The pattern requires the "PT" prefix, so a duration with a day, month or year part, such
      // as "P1DT2H", fails here and throws.
      if (!match.Success)
      {
        throw new Exception("Invalid dateformat.");
      }
      var hours = match.Groups["Hours"].Success ? Logic.Parser.Int(match.Groups["Hours"].Value) : 0;
      var minutes = match.Groups["Minutes"].Success ? Logic.Parser.Int(match.Groups["Minutes"].Value) : 0;
      var seconds = match.Groups["Seconds"].Success ? Logic.Parser.Int(match.Groups["Seconds"].Value) : 0;
      return seconds + minutes * 60 + hours * 60 * 60;
    }
  }
}
