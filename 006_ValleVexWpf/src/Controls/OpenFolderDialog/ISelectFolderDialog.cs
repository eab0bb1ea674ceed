namespace ValleVex.Wpf.Controls.OpenFolderDialog
{
    /// <summary>
    /// Lets the user pick a folder; read PathWasConfirmed and SelectedPath after ShowDialog.
    /// </summary>
    public interface ISelectFolderDialog
    {
        /// <summary>
        /// Shows the dialog, opened at selectedPath when that folder exists.
        /// </summary>
        void ShowDialog(string selectedPath);

        bool PathWasConfirmed { get; }

        string SelectedPath { get; }
    }
}
