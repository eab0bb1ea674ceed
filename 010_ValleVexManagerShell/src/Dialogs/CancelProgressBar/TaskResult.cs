/*
 * Outcome of a progress task: not run, completed, cancelled or failed.
 */
namespace ValleVex.ManagerShell.Dialogs.CancelProgressBar
{
    public enum TaskResult
    {
        NotExecuted = 0x0,
        Completed = 0x1,
        Cancelled = 0x2,
        Error = 0x3
    }
}
