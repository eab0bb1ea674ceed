/*
 * Finds a tree item by a predicate over its tree object and navigates to it, optionally also
 * starting an edit.
 */
using System;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Gui
{
    public interface IMainWindowInstanceWrapper
    {
        void NavigateToAndEditTreeItemFor(Func<ITreeObject, bool> entityMatchPredicate);
        void NavigateToTreeItemFor(Func<ITreeObject, bool> entityMatchPredicate);
    }
}
