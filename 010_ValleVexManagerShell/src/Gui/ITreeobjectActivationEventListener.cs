/*
 * Callback that receives the tree object that has become active.
 */
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Gui
{
    public interface ITreeObjectActivationEventListener
    {
        void OnActiveTreeObjectChanged(ITreeObject activeTreeObject);
    }
}
