/*
 * A top-level shell menu backed either by a creator that builds submenu items for the active view
 * or by a plain click handler. The constructor used decides which one is set, the other stays
 * null, and HasSubMenuCreator tells callers which path applies.
 */
using System.Collections.Generic;

namespace ValleVex.ManagerShell.Interfaces
{
    public class ShellMenu
    {
        public string Text { get; set; }

        private IShellMenuItemCreator MenuItemCreator { get; }
        private IShellMenuItemClick MenuItemClick { get; }

        public ShellMenu(string text, IShellMenuItemCreator menuItemCreator)
        {
            Text = text;
            MenuItemCreator = menuItemCreator;
        }

        public ShellMenu(string text, IShellMenuItemClick menuItemClick)
        {
            Text = text;
            MenuItemClick = menuItemClick;
        }

        public IEnumerable<ShellMenuItem> CreateShellMenuItems(IView activeView)
        {
            // Only valid for menus built with a creator; otherwise the null creator throws, so
            // callers check HasSubMenuCreator first.
            return MenuItemCreator.CreateShellMenuItems(activeView);
        }

        public void OnShellMenuItemClick(IView activeView)
        {
            // For a menu built with a creator, a click does nothing.
            MenuItemClick?.OnShellMenuItemClick(activeView);
        }

        public bool HasSubMenuCreator => MenuItemCreator != null;
    }
}
