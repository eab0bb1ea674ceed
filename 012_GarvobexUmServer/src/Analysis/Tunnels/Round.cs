/*
 * Models one drilled tunnel round: its section, drilled and planned holes, the rotation and
 * translation that place it, the log start and end times, the rig family and file-level log
 * details. Round computes its figures from the drilled holes each time they are asked for, by
 * filtering on hole category and then summing lengths or net drill times, or averaging blast-hole
 * Z values offset by the section number. RoundLogInformation and RoundLogHoleInformation are value
 * objects whose equality covers every property they declare. GetIdentifier packs a round's report
 * id, tunnel file name, log times and section number into a quality-log identifier.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ValleVex;
    using ValleVex.Extensions;
    using ValleVex.Utils;
    using Garvobex.Um.Core;

    public class Round : Entity
    {
        /// <summary>
        /// Being static readonly, this value is created once for the type, shared by every round,
        /// and cannot be reassigned.
        /// </summary>
        public static readonly DateTime InvalidLogDate = new DateTime(1984, 1, 1);

        /// <summary>
        /// ORM constructor
        /// </summary>
        protected Round()
        {
        }
        /// <summary>
        /// Convenience overload that chains to the full constructor with an empty
        /// RoundLogInformation, so a round built this way has non-null log details whose strings
        /// are all empty.
        /// </summary>
        public Round(
            Guid id,
            SectionNumber sectionNumber,
            IList<DrilledHole> drilledHoles,
            IList<PlannedHole> plannedHoles,
            RotationMatrix rotationMatrix,
            TranslationVector translationVector,
            DateTime startLogDate,
            DateTime endLogDate,
            RigFamily rigFamily)
            : this(id, sectionNumber, drilledHoles, plannedHoles, rotationMatrix, translationVector, startLogDate, endLogDate, rigFamily, new RoundLogInformation())
        {
        }

        /// <summary>
        /// Stores each argument as given, with no null or range checks, so a null hole list passed
        /// here makes the hole-based calculations below throw.
        /// </summary>
        public Round(
            Guid id,
            SectionNumber sectionNumber,
            IList<DrilledHole> drilledHoles,
            IList<PlannedHole> plannedHoles,
            RotationMatrix rotationMatrix,
            TranslationVector translationVector,
            DateTime startLogDate,
            DateTime endLogDate,
            RigFamily rigFamily,
            RoundLogInformation logInformation)
        {
            Id = id;
            SectionNumber = sectionNumber;
            DrilledHoles = drilledHoles;
            RotationMatrix = rotationMatrix;
            TranslationVector = translationVector;

            StartLogDate = startLogDate;
            EndLogDate = endLogDate;
            PlannedHoles = plannedHoles;
            RigFamilyId = rigFamily;
            LogInformation = logInformation;
        }
        /// <summary>
        /// The initializer matters for the ORM constructor, which sets nothing else; the full
        /// constructor then replaces this default with whatever logInformation it receives.
        /// </summary>
        public virtual RoundLogInformation LogInformation { get; protected set; } = new RoundLogInformation();
        public virtual DateTime StartLogDate { get; protected set; }
        public virtual DateTime EndLogDate { get; protected set; }
        public virtual SectionNumber SectionNumber { get; protected set; }
        public virtual IList<DrilledHole> DrilledHoles { get; protected set; }
        public virtual IList<PlannedHole> PlannedHoles { get; protected set; }
        public virtual RotationMatrix RotationMatrix { get; protected set; }
        public virtual TranslationVector TranslationVector { get; protected set; }
        /// <summary>
        /// Unlike the other properties this one is not virtual and has a private setter, so only
        /// the constructors assign it.
        /// </summary>
        public RigFamily RigFamilyId { get; private set; }
        /// <summary>
        /// Returns 0 when no drilled hole has the category, because LINQ's Sum of an empty sequence
        /// of doubles is 0; for example, two blast holes of 4.2 and 4.8 meters give 9.0.
        /// </summary>
        public double GetMetersDrilledPerCategory(HoleTypeCategory category) =>
            DrilledHoles.Where(x => x.Category == category).Sum(x => x.Length);
        /// <summary>
        /// Adds up only the net drill times that Choose yields for holes of the given category.
        /// </summary>
        public TimeSpan GetNetDrillTimeForCategory(HoleTypeCategory category) =>
            DrilledHoles.Where(x => x.Category == category)
                        .Choose(x => x.NetDrillTime)
                        .Sum();
        /// <summary>
        /// End minus start, so it is negative if EndLogDate is earlier; a log running from 08:00 to
        /// 10:30 gives 2 hours 30 minutes.
        /// </summary>
        public TimeSpan Duration => EndLogDate.Subtract(StartLogDate);

        /// <summary>
        /// This is the sum of the NetDrillTime for all drilled holes
        /// </summary>
        public TimeSpan NetDrillTime => DrilledHoles.Choose(x => x.NetDrillTime).Sum();
        public double GetAverageDrilledBlastHolesStartSection() => AverageOrDefault(h => h.StartPoint.Z);
        public double GetAverageDrilledBlastHolesEndSection() => AverageOrDefault(h => h.EndPoint.Z);

        /// <summary>
        /// Only blast holes count. DefaultIfEmpty feeds a single 0 when there are none, so Average
        /// does not throw. The section number is added after averaging: blast holes with Z of 0.5
        /// and 1.5 in section 120 give 1.0 + 120 = 121.0, and with no blast holes the result is
        /// exactly 120.
        /// </summary>
        private double AverageOrDefault(Func<DrilledHole, double> selector) =>
            DrilledHoles.Where(x => x.Category == HoleTypeCategory.Blast)
                .Select(selector)
                .DefaultIfEmpty()
                .Average()
            + (double)SectionNumber;
    }

    /// <summary>
    /// Equality is by value over all twelve properties. Because every setter is public, two
    /// instances that compare equal stop doing so once either one is changed.
    /// </summary>
    public class RoundLogInformation : ValueObject
    {
        public string DrillPlanIdRef { get; set; } = string.Empty;
        public string DrillPlanNameRef { get; set; } = string.Empty;
        public string LaserFileName { get; set; } = string.Empty;
        public string LogFileName { get; set; } = string.Empty;
        public string TunnelFileName { get; set; } = string.Empty;
        public string RcsVersion { get; set; } = string.Empty;
        public string RigSerial { get; set; } = string.Empty;
        public string SetupType { get; set; } = string.Empty;
        public string EquipmentType { get; set; } = string.Empty;
        public string ReportId { get; set; } = string.Empty;
        public string DrillPlanFileName { get; set; } = string.Empty;
        public int HolesMissed { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return DrillPlanIdRef;
            yield return DrillPlanNameRef;
            yield return LaserFileName;
            yield return LogFileName;
            yield return TunnelFileName;
            yield return RcsVersion;
            yield return RigSerial;
            yield return SetupType;
            yield return EquipmentType;
            yield return ReportId;
            yield return DrillPlanFileName;
            yield return HolesMissed;
        }
    }

    public static class RoundExtensions
    {
        /// <summary>
        /// Converts the section number to double through SectionNumber's explicit conversion, and
        /// passes the log times as stored.
        /// </summary>
        public static Core.Parsers.QualityLog.QualityLogIdentifier GetIdentifier(this Round round) =>
            new(
                round.LogInformation.ReportId,
                round.LogInformation.TunnelFileName,
                round.StartLogDate,
                round.EndLogDate,
                (double)round.SectionNumber
            );
    }

    /// <summary>
    /// Dates default to AcEnvironment.DefaultOldDateTime, and the options and bolt objects default
    /// to new instances rather than null. All nineteen properties are equality components, and
    /// HoleOptions and BoltInformation are compared by their own equality.
    /// </summary>
    public class RoundLogHoleInformation : ValueObject
    {
        public DateTime HoleStartDate { get; set; } = AcEnvironment.DefaultOldDateTime;
        public DateTime HoleEndDate { get; set; } = AcEnvironment.DefaultOldDateTime;
        public string HoleId { get; set; } = string.Empty;
        public string HoleName { get; set; } = string.Empty;
        public BitType BitType { get; set; }
        public AutoType AutoType { get; set; }
        public int DrillTime { get; set; }
        public int NumberOfStops { get; set; }
        public HoleStatus HoleStatus { get; set; }
        public double RollAngle { get; set; }
        public int PercussionTime { get; set; }
        public virtual RoundLogHoleOptions HoleOptions { get; set; } = new RoundLogHoleOptions();
        public virtual BoltInformation BoltInformation { get; set; } = new BoltInformation();
        public bool ReqDepth { get; set; }
        public double PlannedDepth { get; set; }
        public double CalculatedDepth { get; set; }
        public int TypeOfDrilling { get; set; }
        public int TransformationMatrixOneBasedIndex { get; set; }
        public int DrillOrder { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return BitType;
            yield return AutoType;
            yield return HoleStartDate;
            yield return HoleEndDate;
            yield return DrillTime;
            yield return NumberOfStops;
            yield return HoleId;
            yield return HoleStatus;
            yield return RollAngle;
            yield return HoleName;
            yield return PercussionTime;
            yield return HoleOptions;
            yield return BoltInformation;
            yield return ReqDepth;
            yield return PlannedDepth;
            yield return CalculatedDepth;
            yield return TypeOfDrilling;
            yield return TransformationMatrixOneBasedIndex;
            yield return DrillOrder;
        }
    }
}
