namespace ValleVex.Event
{
    /// <summary>
    /// Marks a class as an event that an IEventDispatcher can dispatch.
    /// </summary>
    public interface IEvent
    {
    }
}
