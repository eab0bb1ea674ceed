/*
 * A do-nothing presenter that reports the service as running and not stopped, so stop is enabled
 * and start disabled. CurrentLanguage is never assigned and stays null, and every action is empty.
 */
using System.Globalization;

namespace Atlas.Um.TeamServerAdministration.Settings
{
	public class StubServerSettingsPresenter : IServerSettingsPresenter
    {
        public CultureInfo CurrentLanguage { get; }

        public bool IsServiceRunning()
        {
            return true;
        }

        public bool IsServiceStopped()
        {
            return false;
        }

        public void ChangeSettings()
        {
        }

        public void StartService()
        {
        }

        public void StopService()
        {
        }

        public void Close()
        {
        }

        public void BackupNow()
        {
        }

      public void ShowHelp()
      {

      }
    }
}
