/*
 * Describes the coordinate frame of imported data: bearing, orientation, an external translation
 * vector and the coordinate system name. The name must be one of four known values, checked
 * case-insensitively on every set, and the Is...CoordinateSystem methods compare against those
 * values the same way. A new instance starts on the empty default name, so
 * IsDefaultCoordinateSystem is true until a name is assigned.
 */
using System;
using System.Linq;
using ValleVex.AcMath;

namespace ValleVex.Iredes.Entities
{
    public class PositionData
    {
        public const string DefaultSystemName = "";
        public const string LocalSystemName = "Local";
        public const string Wgs84SystemName = "WGS84";
        public const string DrillPlanSystemName = "DrillPlan";

        /// <summary>
        /// The setter's whitelist: a name is accepted only if it appears here.
        /// </summary>
        private static readonly string[] ValidSystemNames = { DefaultSystemName, LocalSystemName, Wgs84SystemName, DrillPlanSystemName };

        private string _coordinateSystemName = DefaultSystemName;

        public virtual double Bearing { get; set; }

        public virtual CoordinateSystemOrientation CoordinateSystemOrientation { get; set; }

        public virtual AcPoint ExternalTranslationVectorToOrigin { get; set; }

        public virtual string CoordinateSystemName
        {
            get => _coordinateSystemName;
            set
            {
                // Only the match ignores case; the value is stored as passed, so "wgs84" is kept
                // in lower case and IsWgs84CoordinateSystem still returns true. A null name
                // matches none of the entries and throws.
                if (ValidSystemNames.Any(validName => string.Equals(value, validName, StringComparison.OrdinalIgnoreCase)) == false)
                    throw new ArgumentException($"'{value}' is an unknown coordinate system.");

                _coordinateSystemName = value;
            }
        }

        public virtual bool IsDefaultCoordinateSystem()
        {
            return string.Equals(CoordinateSystemName, DefaultSystemName, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool IsLocalCoordinateSystem()
        {
            return string.Equals(CoordinateSystemName, LocalSystemName, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool IsWgs84CoordinateSystem()
        {
            return string.Equals(CoordinateSystemName, Wgs84SystemName, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool IsDrillPlanCoordinateSystem()
        {
            return string.Equals(CoordinateSystemName, DrillPlanSystemName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
