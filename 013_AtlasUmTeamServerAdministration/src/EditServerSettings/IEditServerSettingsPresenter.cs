/*
 * Contract for the edit dialog's presenter, which takes the settings through Initialize and
 * answers the view model's Confirm, Cancel and SelectFolder commands.
 */
using Atlas.Um.TeamServerService.Settings;

namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
    public interface IEditServerSettingsPresenter
    {
        void Initialize(ServerSettings serverSettings);

        System.Windows.Window View { get; }

        ServerSettings ServerSettings { get; }

        void Confirm();

        void Cancel();

        bool ShowDialog();

        void SelectFolder();
    }
}
