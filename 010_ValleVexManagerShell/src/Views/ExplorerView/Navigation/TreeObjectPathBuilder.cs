using System.Collections.Generic;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Views.ExplorerView.Navigation
{
    /// <summary>
    /// Builds the chain of tree objects from the root down to a given object, following
    /// ParentTreeObject.
    /// </summary>
    public class TreeObjectPathBuilder
    {
        public IList<ITreeObject> BuildPath(ITreeObject treeObject)
        {
            var path = new List<ITreeObject>();
            for (var current = treeObject; current != null; current = current.ParentTreeObject)
            {
                path.Insert(0, current);
            }
            return path;
        }
    }
}
