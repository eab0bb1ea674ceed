/*
 * Holds one parsed drill quality report: report-level identifiers and log dates, plus a list of
 * per-hole records with positions, bit data, timings and status. Both classes only store values;
 * no member computes or checks anything, and any value may be left at its default.
 */
using ValleVex.AcMath;
using Garvobex.Um.Core.Navigation;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Parsers.QualityLog.Iredes
{
  /// <summary>
  /// A drill quality report (DRPQual) as IredesQualityLogParser reads it.
  /// </summary>
  public class IredesQualityLog
  {
    /// <summary>
    /// ReportId, TunnelFilename, StartLogDate, EndLogDate and SectionNumber match the five values
    /// of QualityLogIdentifier in name and type.
    /// </summary>
    public string ReportId { get; set; }
    public double SectionNumber { get; set; }
    public string RcsVersion { get; set; }
    public string RigSerial { get; set; }
    public string TunnelFilename { get; set; }
    public string LaserFilename { get; set; }
    public string DrillPlanIdRef { get; set; }
    public string DrillPlanNameRef { get; set; }
    public string SetupType { get; set; }
    public string EquipmentType { get; set; }
    public string LogFilename { get; set; }
    public DateTime StartLogDate { get; set; }
    public DateTime EndLogDate { get; set; }
    /// <summary>
    /// Holes has no initializer, so it stays null until assigned.
    /// </summary>
    public List<IredesQualityLogHole> Holes { get; set; }
    public RigFamily RigFamily { get; set; }
    public NavigationData NavigationData { get; set; }
  }

  /// <summary>
  /// One hole entry of the report; like the report itself, it only stores values.
  /// </summary>
  public class IredesQualityLogHole
  {
    public string HoleId { get; set; }
    public string HoleName { get; set; }
    public AcPoint StartPoint { get; set; }
    public AcPoint EndPoint { get; set; }
    public HoleType HoleType { get; set; }
    public BitType BitType { get; set; }
    public double DrillBitDiameter { get; set; }
    public RoundLogHoleOptions HoleOptions { get; set; }
    public double RollAngle { get; set; }
    public int BoomIndex { get; set; }

    /// <summary>
    /// Seconds.
    /// </summary>
    public int PercussionTime { get; set; }

    /// <summary>
    /// Seconds.
    /// </summary>
    public int DrillTime { get; set; }
    /// <summary>
    /// HoleStartDate and HoleEndDate are stored apart from the whole-second DrillTime and
    /// PercussionTime and are not checked against them.
    /// </summary>
    public DateTime HoleStartDate { get; set; }
    public DateTime HoleEndDate { get; set; }
    public AutoType AutoType { get; set; }

    /// <summary>
    /// The file's average penetration times 60.
    /// </summary>
    public double PenetrationRate { get; set; }
    public HoleStatus HoleStatus { get; set; }
    public BoltInformation BoltInformation { get; set; }
    public int NumberOfStops { get; set; }
  }
}
