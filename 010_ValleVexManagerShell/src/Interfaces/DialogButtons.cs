/*
 * Button sets a shell dialog can show, including none.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public enum DialogButtons
    {
        OkCancel,
        Cancel,
        Close,
        YesNoCancel,
        None
    }
}
