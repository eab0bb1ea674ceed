/*
 * Contract for the server settings presenter. It reports the current culture and whether the
 * service is running or stopped, and offers starting, stopping, changing settings, backing up now,
 * showing help and closing.
 */
using System.Globalization;
using System.ServiceProcess;
using Atlas.Um.Bul.Entities;
using Atlas.Um.TeamServerAdministration.EditServerSettings;
using Atlas.Um.TeamServerAdministration.ProgressbarDialog;
using Atlas.Um.TeamServerService.Settings;
using Serilog;

namespace Atlas.Um.TeamServerAdministration.Settings
{
    public interface IServerSettingsPresenter
    {
        CultureInfo CurrentLanguage { get; }

        bool IsServiceRunning();

        bool IsServiceStopped();

        void ChangeSettings();

        void StartService();

        void StopService();

        void Close();

        void BackupNow();

        void ShowHelp();
    }
}
