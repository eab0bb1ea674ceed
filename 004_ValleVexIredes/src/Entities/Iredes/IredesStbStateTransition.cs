/*
 * IredesEvent subtype recording a state transition, with the state kept as text.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesStbStateTransition : IredesEvent
    {
        public string State { get; set; }
    }
}
