/*
 * Starts the administration application. It sets up the StructureMap container, resolves the
 * logger and hooks it to unhandled exceptions, builds the database session factory, and then opens
 * the server settings window through its presenter. The container must be bootstrapped first,
 * because every later step resolves its objects from ObjectFactory.
 */
using System;
using System.Windows;

using ValleVex.Logging;

using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.TeamServerAdministration.Bootstrapper;
using Atlas.Um.TeamServerAdministration.Settings;
using StructureMap;


namespace Atlas.Um.TeamServerAdministration
{
	public partial class App : Application
	{
		private ILogger _logger;

		protected override void OnStartup(StartupEventArgs e)
		{
			// Initialize IOC
			ContainerBootstrapper.BootstrapStructureMap();

      LanguageInitializer.Initialize(); //Resource dll used during bootstrap

      _logger = ObjectFactory.GetInstance<ILogger>();
      // The handler writes through _logger, so the logger is resolved before the handler is
      // subscribed.
      AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;

      LanguageInitializer.Initialize();

      SessionFactorySingleton.Factory = ObjectFactory.GetInstance<DatabaseInitializer>().InitializeDatabase();

      ObjectFactory.GetInstance<ServerSettingsPresenter>().InitializeAndShow();
		}

	  private void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
	  {
	    _logger.Error("", (Exception) e.ExceptionObject);
	  }
	}
}
