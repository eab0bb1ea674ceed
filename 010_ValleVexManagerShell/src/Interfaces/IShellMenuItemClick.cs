/*
 * Handler run when a shell menu item is clicked, given the active view.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public interface IShellMenuItemClick
    {
        void OnShellMenuItemClick(IView activeView);
    }
}
