/*
 * Outcome of closing views: closed, or cancelled.
 */
namespace ValleVex.ManagerShell.Gui
{
    public enum CloseResult
    {
        Closed,
        Cancelled
    }
}
