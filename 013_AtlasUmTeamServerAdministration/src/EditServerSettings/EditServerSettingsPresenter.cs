/*
 * Drives the modal dialog that edits one ServerSettings object. Initialize must run first: it
 * loads the settings into the view model, links the view model back to this presenter and binds it
 * to the view. ShowDialog then blocks until Confirm or Cancel closes the window. Confirm closes
 * with a true result only when the view validates, and tells the user to restart the service if
 * anything changed. Afterwards the caller reads ServerSettings, which returns the view model's
 * object.
 */
using System.Windows;
using ValleVex.Wpf.Controls.OpenFolderDialog;
using ValleVex.Wpf.Controls.ValidationMessaging;
using ValleVex.Wpf.Extensions;
using ValleVex.Wpf.Io;
using Atlas.Um.Bul.Properties;
using Atlas.Um.TeamServerService.Settings;

namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
  public class EditServerSettingsPresenter : IEditServerSettingsPresenter
  {
    private readonly EditServerSettingsControl _view;
    private readonly EditServerSettingsViewModel _viewModel;
    private readonly IUserNotifier _userNotifier;
    private readonly ISelectFolderDialog _selectFolderDialog;

    public EditServerSettingsPresenter(EditServerSettingsControl view, EditServerSettingsViewModel viewModel, IUserNotifier userNotifier, ISelectFolderDialog selectFolderDialog)
    {
      _view = view;
      _viewModel = viewModel;
      _userNotifier = userNotifier;
      _selectFolderDialog = selectFolderDialog;
    }

    public void Initialize(ServerSettings serverSettings)
    {
      _viewModel.Initialize(serverSettings);
      _viewModel.Presenter = this;
      _view.ViewModel = _viewModel;
    }

    public Window View { get { return _view; } }

    public ServerSettings ServerSettings
    {
      get { return _viewModel.ServerSettings; }
    }

    public void Confirm()
    {
      if (_view.IsValid())
      {
        if (_viewModel.HasChanged)
        {
          _userNotifier.DisplayInformation(_view, Resources.SETTINGS_HAS_BEEN_CHANGED_RESTART_SERVICE_MSG, 
                                           Resources.SETTINGS_HAS_BEEN_CHANGED);
        }

        _view.DialogResult = true;
        _view.Close();
      }
      else
      {
        // Validation failed: the dialog stays open and the message pops up on the OK button for
        // 3000.
        ValidationMessage.ShowPopup(_view.OkButton, 3000);
      }
    }

    public void Cancel()
    {
      // Hides any popup left by a failed Confirm so it does not outlive the window.
      ValidationMessage.HidePopupIfOpen(_view.OkButton);
      _view.DialogResult = false;
      _view.Close();
    }

    public bool ShowDialog()
    {
      // ShowDialog returns bool?, so a null result counts as not confirmed.
      return _view.ShowDialog() == true;
    }

    public void SelectFolder()
    {
      _selectFolderDialog.ShowDialog(_viewModel.BackupFolder);
      // If the folder dialog is cancelled, the backup folder keeps its value.
      if (_selectFolderDialog.PathWasConfirmed)
      {
        _viewModel.BackupFolder = _selectFolderDialog.SelectedPath;
      }
    }
  }
}
