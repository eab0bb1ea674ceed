/*
 * Whether closing views first checks if each may close, or ignores that check.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public enum CloseViewsMode
    {
        CheckCanClose,
        IgnoreCanClose
    }
}
