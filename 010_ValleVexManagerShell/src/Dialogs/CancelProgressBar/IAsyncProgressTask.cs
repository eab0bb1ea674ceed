namespace ValleVex.ManagerShell.Dialogs.CancelProgressBar
{
    /// <summary>
    /// A long task that reports progress and completion to a progress bar that can cancel it.
    /// </summary>
    public interface IAsyncProgressTask
    {
        /// <summary>
        ///     Is raised when progress of the task is updated.
        ///     Attach an event handler to this event that will update the progress bar.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        ///     Is raised when the task is completed.
        ///     Attach an event handler to this event that will close the progress bar.
        /// </summary>
        event TaskCompletedEventHandler TaskEnded;

        /// <summary>
        ///     Used to check if a request to cancel the task has been made. Should also be set by the progress bar in case the user cancels execution of the task.
        /// </summary>
        bool IsCancellationRequested { get; set; }

        /// <summary>
        ///     The outcome of the task execution.
        /// </summary>
        TaskResult Result { get; }
    }
}
