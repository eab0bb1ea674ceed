/*
 * Builds an edit-settings presenter with a new dialog, view model, user notifier and folder
 * picker, so each Create yields an independent dialog. The notifier uses the shared
 * InvokeHandlerSingleton that ServerSettingsPresenter sets.
 */
using ValleVex.Threading;
using ValleVex.Utils;
using ValleVex.Wpf.Controls.OpenFolderDialog;
using ValleVex.Wpf.Io;

namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
  public class EditServerSettingsPresenterFactory : IEditServerSettingsPresenterFactory
  {
    public IEditServerSettingsPresenter Create()
    {
      return new EditServerSettingsPresenter(
        new EditServerSettingsControl(),
        new EditServerSettingsViewModel(),
        new UserNotifier(InvokeHandlerSingleton.Instance, new ConfirmStyleConverter()),
        new SelectFolderDialog(new DirectoryValidator()));
    }
  }
}
