using ValleVex.ErrorHandling;
using ValleVex.Threading.Events;

namespace ValleVex.Threading.Workers
{
    /// <summary>A worker base.</summary>
    public abstract class WorkerBase : IWorkerBase
    {
        protected IResetEvent StopEvent;

        /// <summary>Does the actual work.</summary>
        public abstract void DoWork();

        /// <summary>Constructor.</summary>
        protected WorkerBase()
        {
            // Default values
            WaitDurationBetweenInvocations = 10 * 1000;
            // Both durations are in milliseconds: 10 s between runs, 60 s wait on shutdown.
            WaitDurationOnShutdown = 60 * 1000;
        }

        /// <summary>Initializes this class.</summary>
        /// <param name="stopEvent">The stop event.</param>
        public void Initialize(IResetEvent stopEvent)
        {
            // Must be called before Start, because the loop reads StopEvent without a null check.
            StopEvent = stopEvent;
        }

        
        
        /// <summary>Gets or sets the wait duration between invocations.</summary>
        /// <value>The wait duration between invocations.</value>
        public int WaitDurationBetweenInvocations { get; set; }

        /// <summary>Gets or sets the wait duration on shutdown.</summary>
        /// <value>The wait duration on shutdown.</value>
        public int WaitDurationOnShutdown { get; set; }
        
        /// <summary>Starts this object.</summary>
        public void Start()
        {
            // Execute things before the work cycle
            Try.Run(BeforeDoWork);
            // If the stop event is already set, DoWork never runs, but BeforeDoWork and
            // AfterDoWork still do.
            while (!StopEvent.IsSet)
            {
                Try.Run(DoWork);
                // Returns early once the stop event is set, so shutdown does not wait out the full
                // interval.
                StopEvent.Wait(WaitDurationBetweenInvocations);
            }
            Try.Run(AfterDoWork);
        }
        
        public virtual void BeforeDoWork()
        {
            
        }

        public virtual void AfterDoWork()
        {

        }
    }

}
