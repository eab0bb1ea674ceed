/*
 * View model that holds only the text shown by the developer info dialog.
 */
using ValleVex.Wpf.ViewModels;

namespace ValleVex.ManagerShell.Dialogs.DeveloperInfoDialog
{
    public class DeveloperInfoViewModel : ViewModelBase
    {
        public string Text { get; set; }
    }
}
