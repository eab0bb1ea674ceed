/*
 * The two answers of a continue-or-quit dialog.
 */
namespace ValleVex.ManagerShell.Gui
{
    public enum ContinueQuitDialogResult
    {
        Continue,
        Quit
    }
}
