/*
 * Wraps ManualResetEventSlim behind IResetEvent. Once set, the event stays set and every later
 * Wait returns at once.
 */
using System.Threading;

namespace ValleVex.Threading.Events
{
    public class ResetEvent : IResetEvent
    {
        private readonly ManualResetEventSlim _manualResetEventSlim;

        public ResetEvent()
        {
            _manualResetEventSlim = new ManualResetEventSlim();
        }

        public void Set()
        {
            _manualResetEventSlim.Set();
        }

        public bool IsSet
        {
            get { return _manualResetEventSlim.IsSet; }
        }

        /// <summary>
        /// −1 waits with no limit. The result is false if the time runs out before Set.
        /// </summary>
        public bool Wait(int milliseconds = -1)
        {
            return _manualResetEventSlim.Wait(milliseconds);
        }
    }
}
