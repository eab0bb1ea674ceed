/*
 * Shows a modal message with the system error icon and reports whether the user chose to continue
 * or to quit.
 */
using System.Windows;
using System.Windows.Controls;
using ValleVex.Wpf.Extensions;

namespace ValleVex.ManagerShell.Gui
{
    /// <summary>
    /// Interaction logic for ContinueQuitDialog.xaml
    /// </summary>
    public partial class ContinueQuitDialog
    {
        public ContinueQuitDialog()
        {
            InitializeComponent();
            // The GDI+ error icon is turned into a WPF image so it can be shown in the XAML image
            // element.
            ErrorIcon.Source = System.Drawing.SystemIcons.Error.ToBitmap().ToBitmapImage();
            // Continue is the default, so closing the window without either button still reports
            // Continue.
            Result = ContinueQuitDialogResult.Continue;
        }

        public ContinueQuitDialogResult Result { get; private set; }

        public static ContinueQuitDialogResult ShowDialog(Window owner, string message, string caption)
        {

            var dialog = new ContinueQuitDialog { Message = { Text = message }, Title = caption, Owner = owner };
            // The call blocks until the window closes, and only then is Result read.
            dialog.ShowDialog();
                
            return dialog.Result;
        }

        private void ContinueButton_Click(object sender, RoutedEventArgs e)
        {
            Result = ContinueQuitDialogResult.Continue;
            Close();
        }

        private void QuitButton_Click(object sender, RoutedEventArgs e)
        {
            Result = ContinueQuitDialogResult.Quit;
            Close();
        }
    }
}
