/*
 * Creates a WorkerTask and starts it before returning it.
 */
namespace ValleVex.Threading.Workers
{
    public class TaskFactory : ITaskFactory
    {
        public IWorkerTask StartNew(System.Action action)
        {
            var task = new WorkerTask(action);
            task.Start();
            return task;
        }
    }
}
