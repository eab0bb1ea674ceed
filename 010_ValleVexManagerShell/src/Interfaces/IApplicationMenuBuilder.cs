/*
 * Supplies shell menu contents. Report, export, import and file items depend on the active tree
 * object, while help items, view items and custom menus are built without one.
 */
using System.Collections.Generic;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface IApplicationMenuBuilder
    {
        IEnumerable<ShellMenuItem> CreateReportMenuItems(ITreeObject activeTreeObject);
        IEnumerable<ShellMenuItem> CreateExportMenuItems(ITreeObject activeTreeObject);
        IEnumerable<ShellMenuItem> CreateImportMenuItems(ITreeObject activeTreeObject);
        IEnumerable<ShellMenuItem> CreateHelpMenuItems();
        IEnumerable<ShellMenuItem> CreateViewMenuItems();
        IEnumerable<ShellMenu> CreateCustomMenus();
        IEnumerable<ShellMenuItem> CreateFileMenuItems(ITreeObject activeTreeObject);
    }
}
