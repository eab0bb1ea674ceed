/*
 * Declares bringing a Process to the foreground and finding a sibling Process.
 */
using System.Diagnostics;

namespace ValleVex.Utils
{
    public interface IProcessHelper
    {
        void BringToForeground(Process process);
        Process FindSiblingProcess();
    }
}
