/*
 * Declares dispatching an IEvent and registering a typed handler for one event type.
 */
namespace ValleVex.Event
{
    public interface IEventDispatcher
    {
        void Dispatch(IEvent @event);
        void RegisterHandler<TEvent>(IEventHandler<TEvent> handler) where TEvent : IEvent;
    }
}
