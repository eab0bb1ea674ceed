/*
 * An invoke handler that drops every delegate it receives, so nothing passed to it ever runs.
 */
using ValleVex.ManagerUtils;

namespace ValleVex.Threading
{
    public class IgnoreInvokeHandler : IInvokeHandler
    {
        public void Invoke(System.Action methodDelegate)
        {
            // Ignore action
        }

        public void BeginInvoke(System.Action methodDelegate)
        {
            // Ignore action
        }
    }
}
