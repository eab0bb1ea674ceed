/*
 * Declares waiting with or without a timeout, plus a TaskStatus property and Dispose.
 */
using System.Threading.Tasks;

namespace ValleVex.Threading.Workers
{
    public interface IWorkerTask
    {
        void Wait();
        bool Wait(int timeout);
        TaskStatus Status { get; }
        void Dispose();
    }
}
