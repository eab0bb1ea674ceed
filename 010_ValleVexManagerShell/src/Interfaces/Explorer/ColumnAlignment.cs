/*
 * Two-way horizontal alignment choice for a column, left or right.
 */
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public enum ColumnAlignment
    {
        Left,
        Right
    }
}
