/*
 * Compares values through IComparable, except that strings use WindowsExplorerStringComparer.
 */
using System;
using System.Collections.Generic;

using ValleVex.Logic;

namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class DefaultComparer<T> : IComparer<T> where T : IComparable<T>
    {
        public int Compare(T x, T y)
        {
            // The check is on the type argument, so every string comparison takes the
            // explorer-style ordering.
            if (typeof(T) == typeof(string))
            {
                return new WindowsExplorerStringComparer().Compare(x as string, y as string);
            }
            return x.CompareTo(y);
        }
    }
}
