namespace ValleVex.Threading.Workers
{
    /// <summary>
    /// A base interface for a worker runner class
    /// </summary>
    public interface IWorkerRunnerBase
    {
        /// <summary>
        /// Start returns the running task, and Stop ends it.
        /// </summary>
        IWorkerTask Start();
        void Stop();
    }
}
