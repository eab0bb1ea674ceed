/*
 * Declares Handle for one event type; contravariance lets a handler for a base type serve derived
 * types.
 */
namespace ValleVex.Event
{
    public interface IEventHandler<in T> where T : IEvent
    {
        void Handle(T @event);
    }
}
