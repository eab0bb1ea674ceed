/*
 * Extends IEventDispatcher with DispatchPostTransaction, a second dispatch entry point for IEvent
 * values.
 */
namespace ValleVex.Event
{
    public interface IDomainEventDispatcher : IEventDispatcher
    {
        void DispatchPostTransaction(IEvent @event);
    }
}
