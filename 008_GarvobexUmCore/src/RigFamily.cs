/*
 * Enumerations for rig families, profile log kinds and profile navigation methods, plus a drill
 * direction enum in a nested namespace.
 */
namespace Garvobex.Um.Core
{
    public enum RigFamily
    {
        Boomer = 0,
        Boltec = 1,
        Simba = 2,
        Robbins = 3,
        Cabletec = 4,
        Unknown = 5,
    }

    public enum ProfileLogType
    {
        Profiler = 0,
        Pxy = 1,
        Undefined = 2
    }

    public enum ProfileNavigationType
    {
        UnknownNotNavigated = 0,

        /// <summary>
        /// Navigation values are grouped by hundreds, 1xx for jumbo methods and 2xx for profiler
        /// methods; 101 is not used.
        /// </summary>
        JumboLaser = 100,
        JumboBasic = 102,
        JumboTotalStation = 103,
        JumboPelreza = 104,

        ProfilerLaser = 200,
        ProfilerLaserFixPoint = 201,
        ProfilerTwoFixPoints = 202,
        ProfilerTrimble = 203,
        ProfilerAnMask = 204
    }

    namespace Profile.Welneno
    {
        public enum EnumDrillDir
        {
            Increasing = 0,
            Decreasing = 1
        }
    }
}
