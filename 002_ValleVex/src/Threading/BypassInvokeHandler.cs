/*
 * An invoke handler that runs every delegate at once on the calling thread, for both Invoke and
 * BeginInvoke.
 */
using ValleVex.ManagerUtils;

namespace ValleVex.Threading
{
    public class BypassInvokeHandler : IInvokeHandler
    {
        public void Invoke(System.Action methodDelegate)
        {
            methodDelegate();
        }

        public void BeginInvoke(System.Action methodDelegate)
        {
            methodDelegate();
        }
    }
}
