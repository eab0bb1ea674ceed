/*
 * An invoke handler that records which entry point was used. Invoke runs the delegate
 * synchronously, and BeginInvoke starts it asynchronously.
 */
using ValleVex.ManagerUtils;

namespace ValleVex.Threading
{
    public class SpyInvokeHandler : IInvokeHandler
    {
        /// <summary>
        /// These flags are only ever set to true here and are never reset.
        /// </summary>
        public bool WasInvokedUsingInvoke;
        public bool WasInvokedUsingBeginInvoke;

        public void Invoke(System.Action methodDelegate)
        {
            WasInvokedUsingInvoke = true;
            methodDelegate();
        }

        public void BeginInvoke(System.Action methodDelegate)
        {
            WasInvokedUsingBeginInvoke = true;

            // Use BeginInvoke to simulate
            methodDelegate.BeginInvoke(null, null);
        }
    }
}
