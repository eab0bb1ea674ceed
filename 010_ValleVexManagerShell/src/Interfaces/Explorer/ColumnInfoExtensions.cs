/*
 * Maps the column alignment enum onto WPF's HorizontalAlignment for explorer columns.
 */
using System.Windows;
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public static class ColumnInfoExtensions
    {
        public static HorizontalAlignment ToHorizontalAlignment(this ColumnAlignment columnAlignment)
        {
            switch (columnAlignment)
            {
                case ColumnAlignment.Left:
                    return HorizontalAlignment.Left;
                case ColumnAlignment.Right:
                    return HorizontalAlignment.Right;
                // Any value other than Left or Right, such as an integer cast to the enum, throws
                // instead of falling back to a default.
                default:
                    throw new System.ApplicationException("Invalid ColumnAlignment" + columnAlignment.ToString());
            }
        }
    }
}
