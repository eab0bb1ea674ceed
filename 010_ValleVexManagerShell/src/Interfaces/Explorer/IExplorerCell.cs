/*
 * Contract for a cell with read-write text, comparable with other objects.
 */
using System;

namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public interface IExplorerCell : IComparable
    {
        string Text { get; set; }
    }
}
