/*
 * Delegate and event arguments that carry a task's progress as an integer percentage; the value
 * can still be changed after construction.
 */
using System;

namespace ValleVex.ManagerShell.Dialogs.CancelProgressBar
{
    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);

    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(int progressInPercent)
        {
            ProgressInPercent = progressInPercent;
        }

        public int ProgressInPercent { get; set; }
    }
}
