/*
 * Two values: the browser tree, or any other shell control.
 */
namespace ValleVex.ManagerShell.Gui
{
    public enum ActiveShellControlEnum
    {
        BrowserTree,

        Other
    }
}
