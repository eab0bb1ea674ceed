/*
 * Runs an IWorkerBase on a background task and stops it through a shared reset event. Start must
 * come before Stop has any effect.
 */
using ValleVex.Threading.Events;

namespace ValleVex.Threading.Workers
{
    public abstract class WorkerRunnerBase : IWorkerRunnerBase
    {
        private readonly IWorkerBase _worker;
        private readonly IResetEventFactory _resetEventFactory;
        private IResetEvent _stopEvent;
        private readonly ITaskFactory _taskFactory;
        private IWorkerTask _task;

        protected WorkerRunnerBase(IWorkerBase worker, IResetEventFactory resetEventFactory, ITaskFactory taskFactory)
        {
            _worker = worker;
            _resetEventFactory = resetEventFactory;
            _taskFactory = taskFactory;
        }

        public IWorkerTask Start()
        {
            // A new event is made on each Start, so an event set by an earlier Stop cannot end the
            // new run at once.
            _stopEvent = _resetEventFactory.Create();
            // The worker gets the event before its task starts, so the worker can see the stop
            // signal from its first check.
            _worker.Initialize(_stopEvent);
            _task = _taskFactory.StartNew(_worker.Start);
            return _task;
        }

        public void Stop()
        {
            // The null checks let Stop be called before Start without error.
            if (_stopEvent != null)
                _stopEvent.Set();
            if (_task != null)
                _task.Wait(_worker.WaitDurationOnShutdown);
        }
    }
}
