namespace ValleVex.Threading.Events
{
    /// <summary>
    /// A synchronization primitive that can also be used for interprocess synchronization.
    /// </summary>
    public interface IResetEvent
    {
        /// <summary>
        /// Wait returns false on timeout; -1 waits with no limit.
        /// </summary>
        void Set();
        bool IsSet { get; }
        bool Wait(int milliseconds = -1);
    }
}
