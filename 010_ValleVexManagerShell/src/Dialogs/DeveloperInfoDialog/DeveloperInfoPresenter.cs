/*
 * Shows a text in a modal DeveloperInfoDialog: the text goes into a new view model, which becomes
 * the dialog's DataContext, and the bool the shell's ShowDialog returns is ignored.
 */
using System.Windows;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Dialogs.DeveloperInfoDialog
{
    public class DeveloperInfoPresenter
    {
        public void ShowDialog(string text)
        {
            var viewModel = new DeveloperInfoViewModel();
            viewModel.Text = text;

            var dialog = new DeveloperInfoDialog();
            dialog.DataContext = viewModel;

            ShellSingleton.Instance.ShowDialog(dialog);
        }
    }
}
