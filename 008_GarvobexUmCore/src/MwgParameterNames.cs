/*
 * String constants naming process parameters. They are grouped as cement readings, option flags
 * with special meaning, and Addit-prefixed counterparts for the addition line. Code that looks
 * parameters up by name should use these constants so the spellings stay identical.
 */
namespace Garvobex.Um.Core
{
    public static class MwgParameterNames
    {
        #region Cement

        public const string PressureFullName = "Pressure";
        public const string FlowFullName = "Flow";
        public const string VolumeFullName = "Volume";

        #endregion

        #region Others (parameters with special meaning)

        public const string GinFullName = "GINOption";
        public const string LugeonFullName = "LugeonOption";

        #endregion

        #region Addition

        /// <summary>
        /// Same three quantities as the cement group with an Addit prefix; the two percent names
        /// below have no cement counterpart.
        /// </summary>
        public const string AdditPressureFullName = "AdditPressure";
        public const string AdditFlowFullName = "AdditFlow";
        public const string AdditVolumeFullName = "AdditVolume";

        public const string AdditPercentFullName = "AdditPercent";
        public const string AdditCurrentPercentFullName = "AdditCurrentPercent";

        #endregion
    }
}
