/*
 * Groups the enums used by the IREDES entities: access levels, event states, separate
 * machine-state sets for D65 and PitViper, GPS quality and drilling method.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public enum IredesAclLevel
    {
        NO,
        OP,
        SE,
        AC,
        ACP,
        DEV
    }

    public enum IredesEventState
    {
        Off,
        On,
        Event
    }

    public enum IredesD65MachineState
    {
        Unknown,
        Parked,
        Idle,
        Tramming,
        Positioning,
        RodHandling,
        Drilling
    }

    public enum IredesPitViperMachineState
    {
        Unknown,
        ParkState,
        SetupState,
        DrillState,
        PropelState
    }

    public enum GpsQuality
    {
        Unknown,
        Bad,
        Marginal,
        Good
    }

    /// <summary>
    /// Unknown is explicitly 0, so a default or unset DrillMethod reads as Unknown.
    /// </summary>
    public enum DrillMethod
    {
        Unknown = 0,
        Rotary = 1,
        DownTheHole = 2,
        TopHammer = 3
    }
}
