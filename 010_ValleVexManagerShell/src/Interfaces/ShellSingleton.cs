/*
 * Process-wide holder for the IManagerShell; it stays null until something assigns Instance.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public class ShellSingleton
    {
        public static IManagerShell Instance { get; set; }
    }
}
