/*
 * IredesEvent subtype for proximity detection; tag group and MAC address are wrapped in Maybe.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesProximityDetectionEvent : IredesEvent
    {
        public IredesEventState State { get; set; }
        public ProximityEventType ProximityEventType { get; set; }
        public Maybe<string> TagGroup { get; set; }
        public Maybe<string> TagMacAddress { get; set; }
    }
}
