/*
 * Declares a worker that receives an IResetEvent through Initialize, is started by Start, and has
 * two integer wait-duration settings.
 */
using ValleVex.Threading.Events;

namespace ValleVex.Threading.Workers
{
    public interface IWorkerBase
    {
        void Initialize(IResetEvent stopEvent);
        void Start();
        int WaitDurationBetweenInvocations { get; set; }
        int WaitDurationOnShutdown { get; set; }
    }
}
