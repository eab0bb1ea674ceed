/*
 * A global, settable invoke handler. It is null until assigned.
 */
using ValleVex.ManagerUtils;

namespace ValleVex.Threading
{
    public static class InvokeHandlerSingleton
    {
        public static IInvokeHandler Instance { get; set; }
    }
}
