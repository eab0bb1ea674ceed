/*
 * A ShellMenu that also carries an alignment setting; both constructors pass their arguments to
 * the base class and start the menu left-aligned.
 */
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Interfaces
{
    public class AlignedShellMenu : ShellMenu
    {
        public AlignedShellMenu(string text, IShellMenuItemCreator menuItemCreator) : base(text, menuItemCreator)
        {
            Alignment = AlignedShellMenuAlignement.Left;
        }

        public AlignedShellMenu(string text, IShellMenuItemClick menuItemClick) : base(text, menuItemClick)
        {
            Alignment = AlignedShellMenuAlignement.Left;
        }

        /// <summary>
        /// Can be set after construction to replace the Left default.
        /// </summary>
        public AlignedShellMenuAlignement Alignment { get; set; }
    }
}
