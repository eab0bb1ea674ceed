/*
 * Runs the main administration window. InitializeAndShow binds the view model, loads the installed
 * languages and the settings file, passes port and host to the settings service and shows the
 * window. Commands from the view model call back into this class. They start or stop the Windows
 * service, edit the settings in a modal dialog on a copy, back up all sites to a chosen folder
 * behind a progress dialog, open the manual, or close while storing the chosen language. The
 * service status is read through a wrapper. An InvalidOperationException during that read means
 * the status is unknown.
 */
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using System.Windows;
using ValleVex;
using ValleVex.Io;
using ValleVex.Threading;
using ValleVex.Utils;
using ValleVex.Wpf.Controls.OpenFolderDialog;
using ValleVex.Wpf.Threading;
using Atlas.Um.Bul.Persistence.DatabaseRepositories;
using Atlas.Um.Bul.Translation;
using Atlas.Um.TeamServerAdministration.EditServerSettings;
using Atlas.Um.TeamServerAdministration.ProgressbarDialog;
using Atlas.Um.TeamServerService.Settings;
using StructureMap;
using System;
using System.Linq;


namespace Atlas.Um.TeamServerAdministration.Settings
{
	public class ServerSettingsPresenter : IServerSettingsPresenter
	{
		private readonly IServerSettingsWindow _view;
		private readonly ServerSettingsViewModel _viewModel;
		private readonly ILanguageSettings _languageSettings;
	    private readonly SiteDatabaseRepository _siteDatabaseRepository;
	    private readonly ISimpleSiteBackuper _simpleSiteBackuper;
	    private readonly ISelectFolderDialog _selectFolderDialog;
	    private readonly IServerSettingsPersister _serverSettingsPersister;
	    private readonly IEditServerSettingsPresenterFactory _editServerSettingsPresenterFactory;
	    private readonly IProgressbarFactory _progressbarFactory;
	    private readonly IServiceControllerWrapper _serviceController;
	    private readonly IProcessGateway _processGateway;
	    private readonly IServerSettingsService _serverSettingsService;
	    /// <summary>
	    /// One minute. Start and stop wait up to this long for the target status; if it is not
	    /// reached, the service controller's wait throws a timeout exception.
	    /// </summary>
	    private readonly TimeSpan _serviceTimeoutTime = new TimeSpan(0, 1, 0);

		public ServerSettingsPresenter(IServerSettingsWindow view, ServerSettingsViewModel viewModel,
            ILanguageSettings languageSettings, SiteDatabaseRepository siteDatabaseRepository,
            ISimpleSiteBackuper simpleSiteBackuper, ISelectFolderDialog selectFolderDialog, 
            IServerSettingsPersister serverSettingsPersister, IEditServerSettingsPresenterFactory editServerSettingsPresenterFactory,
		  IProgressbarFactory progressbarFactory, IServiceControllerWrapper serviceControllerWrapper, IProcessGateway processGateway, IServerSettingsService serverSettingsService)
		{
			_view = view;
			_viewModel = viewModel;
			_languageSettings = languageSettings;
		    _siteDatabaseRepository = siteDatabaseRepository;
		    _simpleSiteBackuper = simpleSiteBackuper;
		    _selectFolderDialog = selectFolderDialog;
		    _serverSettingsPersister = serverSettingsPersister;
		    _editServerSettingsPresenterFactory = editServerSettingsPresenterFactory;
		  _progressbarFactory = progressbarFactory;
		  _serviceController = serviceControllerWrapper;
		  _processGateway = processGateway;
		  _serverSettingsService = serverSettingsService;

        // Sets the process-wide invoke handler on the parent window. The progress dialog closes
        // itself through this handler, so this constructor must run before any backup.
        InvokeHandlerSingleton.Instance = new WpfInvokeHandler(_view.GetParentWindow());
		}

	    public CultureInfo CurrentLanguage {
			get { return _languageSettings.CurrentLanguage; }
		}

		public void InitializeAndShow()
		{
			// Presenter must be set before the SelectedLanguage assignment below, because that
			// setter reads Presenter.CurrentLanguage.
			_viewModel.Presenter = this;
			_view.ViewModel = _viewModel;
            // Languages are sorted by culture name, such as "de-DE" before "en-US".
            _viewModel.InstalledLanguages = _languageSettings.FindInstalledLanguages().OrderBy(x => x.Name);
			_viewModel.SelectedLanguage = _languageSettings.CurrentLanguage;
		    // Assigning ServerSettings raises change notifications for all properties, which
		    // refreshes the host, port and backup fields.
		    _viewModel.ServerSettings = _serverSettingsPersister.LoadFromFile();
            _serverSettingsService.Update(_viewModel.ServerSettings.ServicePort, _viewModel.ServerSettings.Host);
			_view.Show();
		}

        public bool IsServiceRunning()
        {
            // If the status is unknown, the service counts as neither running nor stopped, so both
            // the start and stop commands are disabled.
            return GetServiceStatus().Fold(status => status == ServiceControllerStatus.Running, () => false);
        }

        public bool IsServiceStopped()
        {
            return GetServiceStatus().Fold(status => status == ServiceControllerStatus.Stopped, () => false);
        }

        private Maybe<ServiceControllerStatus> GetServiceStatus()
        {
            try
            {
                // ServiceController throws InvalidOperationException when it cannot query the
                // service, for example when the service is not installed.
                return Maybe<ServiceControllerStatus>.Just(_serviceController.Status);
            }
            catch (InvalidOperationException)
            {
                return Maybe<ServiceControllerStatus>.Nothing;
            }
        }

        public void ChangeSettings()
        {
            IEditServerSettingsPresenter presenter = _editServerSettingsPresenterFactory.Create();

            // The dialog edits a copy, so cancelling leaves the displayed settings untouched. On
            // confirm, the edited object is saved to file, passed to the settings service and then
            // displayed.
            ServerSettings initialServerSettings = _viewModel.ServerSettings.Copy();
            presenter.Initialize(initialServerSettings);
            presenter.View.Owner = _view.GetParentWindow();
            bool userWantsToConfirmChanges = presenter.ShowDialog();

            if (userWantsToConfirmChanges)
            {
                ServerSettings updatedServerSettings = presenter.ServerSettings;
                _serverSettingsPersister.SaveToFile(updatedServerSettings);
                _serverSettingsService.Update(updatedServerSettings.ServicePort, updatedServerSettings.Host);
                _viewModel.ServerSettings = updatedServerSettings;
            }
        }

        public void StartService()
        {
            _serviceController.Start();
            // This blocks the UI thread until the services run or the timeout elapses. The command
            // states are refreshed afterwards because their CanExecute depends on the status.
            _serviceController.WaitForStatus(ServiceControllerStatus.Running, _serviceTimeoutTime);
            _viewModel.FireCommandsCanExecuteChanged();
        }

        public void StopService()
        {
            _serviceController.Stop();
            // This waits the same way as StartService, and the refresh re-enables the start
            // command once the services have stopped.
            _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, _serviceTimeoutTime);
            _viewModel.FireCommandsCanExecuteChanged();
        }

        public void Close()
        {
            // The choice is stored as a two-letter code; for example, en-US is stored as "en".
            _languageSettings.CurrentLanguageCode = _viewModel.SelectedLanguage.TwoLetterISOLanguageName;
            _view.Close();
        }

        public void BackupNow()
        {
            _selectFolderDialog.ShowDialog(string.Empty);
            // If the user cancels the folder picker, nothing is backed up.
            if (_selectFolderDialog.PathWasConfirmed)
            {
                ProgressbarViewModel progressBarViewModel = _progressbarFactory.Create();
                // The backup runs on a worker task while the modal progress dialog blocks here.
                // The list of sites is fetched inside that task, not on the UI thread.
                progressBarViewModel.PerformAction(() =>
                                                       {
                                                             _simpleSiteBackuper.DoBackup(_selectFolderDialog.SelectedPath, _siteDatabaseRepository.GetAll());
                                                       }, 
                                                       _view.GetParentWindow());
            }
        }

	  public void ShowHelp()
	  {
	    // The manual is found relative to the assembly directory, not the working directory.
	    string pdfPath = Path.Combine(AcEnvironment.AssemblyDirectory, "Manual", "Team Server User Guide.pdf");
	    _processGateway.TryStart(pdfPath);
	  }
	  
	}
}
