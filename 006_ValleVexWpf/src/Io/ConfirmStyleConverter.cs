using System.Windows;
using ValleVex.Io;

namespace ValleVex.Wpf.Io
{
    /// <summary>
    /// Maps a ConfirmStyle to the message box buttons that show it.
    /// </summary>
    public class ConfirmStyleConverter
    {
        public MessageBoxButton Convert(ConfirmStyle confirmStyle)
        {
            return confirmStyle == ConfirmStyle.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OKCancel;
        }
    }
}
