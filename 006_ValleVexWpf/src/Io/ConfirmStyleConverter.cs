namespace ValleVex.Wpf.Io
{
    /// <summary>
    /// Handed to UserNotifier for confirmation prompts; no caller asks for one, so it holds nothing.
    /// </summary>
    public class ConfirmStyleConverter
    {
    }
}
