using ValleVex.Utils;

namespace ValleVex.Wpf.Controls.OpenFolderDialog
{
    /// <summary>
    /// The system folder picker; a cancelled dialog keeps the previous SelectedPath.
    /// </summary>
    public class SelectFolderDialog : ISelectFolderDialog
    {
        /// <summary>
        /// Only used to check that a suggested start folder exists before the dialog is given it.
        /// </summary>
        private readonly IDirectoryValidator _directoryValidator;

        public SelectFolderDialog(IDirectoryValidator directoryValidator)
        {
            _directoryValidator = directoryValidator;
        }

        public bool PathWasConfirmed { get; private set; }

        /// <summary>
        /// Null until the first confirmed dialog; after that only a confirmed dialog changes it.
        /// </summary>
        public string SelectedPath { get; private set; }

        public void ShowDialog(string selectedPath)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            // A missing or nonexistent path leaves the dialog at its own default folder.
            if (!string.IsNullOrEmpty(selectedPath) && _directoryValidator.DirectoryExists(selectedPath))
            {
                dialog.InitialDirectory = selectedPath;
            }

            // ShowDialog returns a nullable bool, so both false and null count as not confirmed.
            PathWasConfirmed = dialog.ShowDialog() == true;
            if (PathWasConfirmed)
            {
                SelectedPath = dialog.FolderName;
            }
        }
    }
}
