using System.Windows;
using ValleVex.ManagerUtils;

namespace ValleVex.Wpf.Io
{
    /// <summary>
    /// Shows the message boxes on the thread the invoke handler marshals to.
    /// </summary>
    public class UserNotifier : IUserNotifier
    {
        private readonly IInvokeHandler _invokeHandler;
        private readonly ConfirmStyleConverter _confirmStyleConverter;

        public UserNotifier(IInvokeHandler invokeHandler, ConfirmStyleConverter confirmStyleConverter)
        {
            _invokeHandler = invokeHandler;
            _confirmStyleConverter = confirmStyleConverter;
        }

        public void DisplayInformation(Window owner, string message, string caption)
        {
            // The owner window may only be used on its own thread, which is why Show goes through
            // the invoke handler. The button result is not used.
            _invokeHandler.Invoke(() => MessageBox.Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.Information));
        }
    }
}
