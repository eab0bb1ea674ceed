/*
 * The two answers the error dialog can give: quit or continue.
 */
namespace ValleVex.ManagerShell.Dialogs.ErrorHandling
{
    public enum ErrorDialogResult
    {
        Quit,
        Continue
    }
}
