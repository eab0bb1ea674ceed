/*
 * Builds a new settings view model on each access, wired to a stub presenter and default settings,
 * so it needs no real service or file.
 */
using Atlas.Um.TeamServerService.Settings;

namespace Atlas.Um.TeamServerAdministration.Settings
{
	public static class DesignMode
	{
		public static ServerSettingsViewModel ServerSettingsViewModel { get
        { return new ServerSettingsViewModel
            {
              Presenter = new StubServerSettingsPresenter(),
              ServerSettings = new ServerSettings()
		};
		} }
	}
}
