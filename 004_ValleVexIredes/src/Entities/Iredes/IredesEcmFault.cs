/*
 * IredesEvent subtype holding two integer codes, Spn and Fmi, plus an event state.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesEcmFault : IredesEvent
    {
        public int Spn { get; set; }
        public int Fmi { get; set; }

        public IredesEventState EventState { get; set; }
    }
}
