/*
 * Enumerations for drill bit kinds, hole outcomes, grout hole kinds, automation modes and hole
 * purposes.
 */
namespace Garvobex.Um.Core
{
    public enum BitType
    {
        Button,
        Cross,
        Reaming,
        Others
    }

    public enum HoleStatus
    {
        Undrilled = 0,
        Success = 1,
        Fail = 2,
        Aborted = 3,
        /// <summary>
        /// Fail (2) and Failed (4) are distinct values, so comparisons must treat them separately.
        /// </summary>
        Failed = 4,
        BreakThrough = 5,
        AnchoringFailed = 6,
        RockContactFailed = 7
    }

    public enum GroutHoleType
    {
        Grout,
        Gin,
        Lugeon,
        AdditGrout,
        AdditGin,
        Wlm
    }

    /// <summary>
    /// Values are implicit, from 0 for Manual to 9 for FullAutoIntelligent, so reordering members
    /// changes them.
    /// </summary>
    public enum AutoType
    {
        Manual,
        Autonomous,
        OneHoleAuto,
        DrillAutoDrill,
        DrillAutoPosDrill,
        SemiAutoPos,
        SemiAutoPosDrill,
        SemiAutoDrillPos,
        FullAutoSequence,
        FullAutoIntelligent
    }

    public enum HoleType
    {
        /// <summary>
        /// Implicitly 0, so HoleType runs from 0 to 16 without gaps.
        /// </summary>
        Reference,
        Cut = 1,
        Probe = 2,
        Reaming = 3,
        Easer = 4,
        Bolt = 5,
        Injection = 6,
        SecondContour = 7,
        Bottom = 8,
        Contour = 9,
        Undefined = 10,
        Casing = 11,
        Grout = 12,
        Spiling = 13,
        Cleaning = 14,
        Others = 15,
        Help = 16
    }
}
