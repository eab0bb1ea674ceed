/*
 * Builds shell menu items for the given active view.
 */
using System.Collections.Generic;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface IShellMenuItemCreator
    {
        IEnumerable<ShellMenuItem> CreateShellMenuItems(IView activeView);
    }
}
