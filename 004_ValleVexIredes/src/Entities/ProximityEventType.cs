/*
 * Proximity event kinds; StopZone is zero, so it is the default value.
 */
namespace ValleVex.Iredes.Entities
{
    public enum ProximityEventType
    {
        StopZone = 0,
        WarningZone = 1,
        Fault = 2,
        CommunicationFailure = 3
    }
}
