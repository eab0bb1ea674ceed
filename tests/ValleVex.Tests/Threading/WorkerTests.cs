/*
 * Drives a worker whose every run throws through the worker runner and expects the work to repeat
 * after each failure until Stop. It also expects a worker whose stop event is already set to skip
 * its work but still run AfterDoWork.
 */
using ValleVex.Threading.Events;
using ValleVex.Threading.Workers;

namespace ValleVex.Tests.Threading
{
    public class WorkerTests
    {
        private class CountingWorker : WorkerBase
        {
            public int Runs;
            public bool After;
            public readonly ResetEvent SecondRun = new ResetEvent();

            public override void DoWork()
            {
                // Interlocked because runs happen on the runner's task while the test thread reads
                // Runs. The second run is signalled so the test knows a run followed a failure.
                if (Interlocked.Increment(ref Runs) == 2)
                {
                    SecondRun.Set();
                }
                throw new InvalidOperationException("each run fails");
            }

            public override void AfterDoWork() => After = true;
        }

        private class Runner : WorkerRunnerBase
        {
            /// <summary>
            /// TaskFactory is qualified to avoid the System.Threading.Tasks type of the same name.
            /// </summary>
            public Runner(IWorkerBase worker) : base(worker, new ResetEventFactory(), new ValleVex.Threading.Workers.TaskFactory())
            {
            }
        }

        [Fact]
        public void Worker_repeats_its_work_despite_errors_until_stopped()
        {
            var worker = new CountingWorker { WaitDurationBetweenInvocations = 1, WaitDurationOnShutdown = 5000 };
            var runner = new Runner(worker);

            var task = runner.Start();
            Assert.True(worker.SecondRun.Wait(5000));
            runner.Stop();

            // Status is checked right after Stop, so the test expects Stop to return only once the
            // task has finished.
            Assert.Equal(TaskStatus.RanToCompletion, task.Status);
            Assert.True(worker.After);
        }

        [Fact]
        public void Worker_whose_stop_event_is_already_set_never_works()
        {
            var worker = new CountingWorker();
            var stop = new ResetEventFactory().Create();
            stop.Set();
            worker.Initialize(stop);

            // Start is called directly on the test thread, so the assertions below run after it
            // returns.
            worker.Start();

            Assert.Equal(0, worker.Runs);
            Assert.True(worker.After);
        }
    }
}
