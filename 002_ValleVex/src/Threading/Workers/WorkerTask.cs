/*
 * Adapts a Task to IWorkerTask. Its explicit interface members forward to the Task's own Wait and
 * Status.
 */
using System.Threading.Tasks;

namespace ValleVex.Threading.Workers
{
    public class WorkerTask : Task, IWorkerTask
    {
        public WorkerTask(System.Action action) : base(action) { }

        void IWorkerTask.Wait()
        {
            Wait();
        }

        bool IWorkerTask.Wait(int timeout)
        {
            // Returns false if the task has not completed within the timeout in milliseconds.
            return Wait(timeout);
        }

        TaskStatus IWorkerTask.Status
        {
            get { return Status; }
        }
    }
}
