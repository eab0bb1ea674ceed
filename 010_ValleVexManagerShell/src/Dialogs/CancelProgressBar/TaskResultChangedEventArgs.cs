/*
 * Delegate and arguments for the task-ended event, carrying its TaskResult; unlike the progress
 * arguments, this class does not derive from EventArgs.
 */
namespace ValleVex.ManagerShell.Dialogs.CancelProgressBar
{
    public delegate void TaskCompletedEventHandler(object sender, TaskCompletedEventArgs e);

    public class TaskCompletedEventArgs
    {
        public TaskResult TaskResult { get; set; }

        public TaskCompletedEventArgs(TaskResult result)
        {
            TaskResult = result;
        }
    }
}
