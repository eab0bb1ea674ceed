namespace ValleVex.Wpf.Extensions
{
    /// <summary>
    /// A DataContext whose flag WaitCursorExtension shows as the wait cursor.
    /// </summary>
    public interface ILongRunning
    {
        bool InLongRunningOperation { get; }
    }
}
