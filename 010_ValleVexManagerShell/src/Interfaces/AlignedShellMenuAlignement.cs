/*
 * Left or right alignment for a shell menu.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public enum AlignedShellMenuAlignement
    {
        Left,
        Right
    }
}
