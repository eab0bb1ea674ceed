using System.Windows;

namespace ValleVex.Wpf.Io
{
    /// <summary>
    /// Tells the user something in a message box owned by a window.
    /// </summary>
    public interface IUserNotifier
    {
        void DisplayInformation(Window owner, string message, string caption);
    }
}
