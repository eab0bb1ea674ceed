using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Utils;
using Garvobex.Um.Core.Navigation;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Parsers.QualityLog.Boomer
{
  /// <summary>
  /// Summary description for BoomerQualityLog.
  /// </summary>
  public class BoomerQualityLog
  {
    /// <summary>
    /// Section along the tunnel, as carried by the log.
    /// </summary>
    public double SectionNumber { get; set; }

    /// <summary>
    /// Gets or sets the start log date.
    /// </summary>
    /// <value>
    /// The start log date.
    /// </value>
    public DateTime StartLogDate { get; set; }

    /// <summary>
    /// Gets or sets the end log date.
    /// </summary>
    /// <value>
    /// The end log date.
    /// </value>
    public DateTime EndLogDate { get; set; }

    /// <summary>
    /// Name of the laser reference file; may be empty.
    /// </summary>
    public string LaserFilename { get; set; }

    /// <summary>
    /// Gets or sets the log filename.
    /// </summary>
    /// <value>
    /// The log filename.
    /// </value>
    public string LogFilename { get; set; }

    /// <summary>
    /// Name of the tunnel line reference file; may be empty.
    /// </summary>
    public string TunnelFilename { get; set; }

    /// <summary>
    /// Gets or sets the RCS version.
    /// </summary>
    /// <value>
    /// The RCS version.
    /// </value>
    public string RcsVersion { get; set; }

    /// <summary>
    /// Gets or sets the rig serial.
    /// </summary>
    /// <value>
    /// The rig serial.
    /// </value>
    public string RigSerial { get; set; }

    /// <summary>
    /// Gets or sets the navigation data.
    /// </summary>
    /// <value>
    /// The navigation data.
    /// </value>
    public NavigationData NavigationData { get; set; }

    /// <summary>
    /// Gets or sets the holes.
    /// </summary>
    /// <value>
    /// The holes.
    /// </value>
    public List<BoomerQualityLogHole> Holes { get; set; }

    /// <summary>
    /// Name of the drill plan file the round was drilled against.
    /// </summary>
    public string DrillPlanFilename { get; set; }

    /// <summary>
    /// Number of holes reported as missed in the round.
    /// </summary>
    public int HolesMissed { get; set; }

    /// <summary>
    /// Starts as Nothing, so it is never null unless set to null.
    /// </summary>
    public Maybe<byte[]> ExtraInfo { get; set; } = Maybe<byte[]>.Nothing;
  }

  /// <summary>
  /// Summary description for BoomerQualityLogHole.
  /// </summary>
  public class BoomerQualityLogHole
  {
    /// <summary>
    /// Gets or sets the type of the bit.
    /// </summary>
    /// <value>
    /// The type of the bit.
    /// </value>
    public BitType BitType { get; set; }

    /// <summary>
    /// Gets or sets the index of the boom.
    /// </summary>
    /// <value>
    /// The index of the boom.
    /// </value>
    public int BoomIndex { get; set; }

    /// <summary>
    /// Gets or sets the type of the hole.
    /// </summary>
    /// <value>
    /// The type of the hole.
    /// </value>
    public HoleType HoleType { get; set; }

    /// <summary>
    /// Gets or sets the type of the automatic.
    /// </summary>
    /// <value>
    /// The type of the automatic.
    /// </value>
    public AutoType AutoType { get; set; }

    /// <summary>
    /// Gets or sets the start point.
    /// </summary>
    /// <value>
    /// The start point.
    /// </value>
    public AcPoint StartPoint { get; set; }

    /// <summary>
    /// Gets or sets the end point.
    /// </summary>
    /// <value>
    /// The end point.
    /// </value>
    public AcPoint EndPoint { get; set; }

    /// <summary>
    /// Gets or sets the hole end date.
    /// </summary>
    /// <value>
    /// The hole end date.
    /// </value>
    public DateTime HoleEndDate { get; set; }

    /// <summary>
    /// Gets or sets the drilltime.
    /// </summary>
    /// <value>
    /// The drilltime.
    /// </value>
    public int Drilltime { get; set; }

    /// <summary>
    /// Gets or sets the number of stops.
    /// </summary>
    /// <value>
    /// The number of stops.
    /// </value>
    public int NumberOfStops { get; set; }

    /// <summary>
    /// Hole identifier as given in the log.
    /// </summary>
    public string HoleId { get; set; }

    /// <summary>
    /// Average penetration rate of the hole.
    /// </summary>
    public double PenetrationRate { get; set; }

    /// <summary>
    /// Result status of the hole.
    /// </summary>
    public HoleStatus HoleStatus { get; set; }

    public double CalculatedDepth { get; set; }

    public int TypeOfDrilling { get; set; }

    /// <summary>
    /// One-based, so the first transformation matrix is 1, not 0.
    /// </summary>
    public int TransformationMatrixOneBasedIndex { get; set; }

    public double AngleEnd { get; set; }

    public double DirectionEnd { get; set; }

    public bool ReqDepth { get; set; }

    /// <summary>
    /// Depth the hole was planned to, beside CalculatedDepth.
    /// </summary>
    public double PlannedDepth { get; set; }
  }
}
