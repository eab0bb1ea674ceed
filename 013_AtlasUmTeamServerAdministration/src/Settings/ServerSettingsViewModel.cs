/*
 * Bindable state for the main settings window. It exposes commands that forward to the presenter,
 * read-only views of the current ServerSettings, the language choice and a restart-required flag.
 * Start and stop are enabled by asking the presenter for the service status.
 * FireCommandsCanExecuteChanged must be called after the status changes, or the buttons keep their
 * old state. Presenter must be set before any command, status check or language selection runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using ValleVex.Wpf.Commands;
using ValleVex.Wpf.ViewModels;
using Atlas.Um.TeamServerService.Settings;

namespace Atlas.Um.TeamServerAdministration.Settings
{
	public class ServerSettingsViewModel : ViewModelBase
	{
    private CultureInfo _selectedLanguage;
    private bool _showRestartRequiredMessage;
    private ServerSettings _serverSettings;
    private bool _isBusy;

    public ServerSettingsViewModel()
    {
      // The lambdas read Presenter only when they run, so Presenter can be assigned after
      // construction.
      StartServiceCommand = new DelegateCommand(() => Presenter.StartService(), IsServiceStopped);
      StopServiceCommand = new DelegateCommand(() => Presenter.StopService(), IsServiceRunning);
      ChangeSettingsCommand = new DelegateCommand(() => Presenter.ChangeSettings());
      BackupNowCommand = new DelegateCommand(() => Presenter.BackupNow());
      CloseCommand = new DelegateCommand(() => Presenter.Close());
      OpenHelpCommand = new DelegateCommand(() => Presenter.ShowHelp());
    }

    private bool IsServiceRunning()
    {
      return Presenter.IsServiceRunning();
    }

    private bool IsServiceStopped()
    {
      return Presenter.IsServiceStopped();
    }

    public DelegateCommand StartServiceCommand { get; private set; }
    public DelegateCommand StopServiceCommand { get; private set; }
    public DelegateCommand ChangeSettingsCommand { get; private set; }
    public DelegateCommand BackupNowCommand { get; private set; }
    public DelegateCommand CloseCommand { get; private set; }
    public DelegateCommand OpenHelpCommand { get; private set; }

    public IServerSettingsPresenter Presenter { get; set; }

		public IEnumerable<CultureInfo> InstalledLanguages { get; set; }
    public DelegateCommand OkCommand { get; set; }
    public DelegateCommand CancelCommand { get; set; }

    public CultureInfo SelectedLanguage
		{
			get { return _selectedLanguage; }
			set 
			{ 
				_selectedLanguage = value;
        // The restart notice shows whenever the selected culture is not the running one. This !=
        // compares references, because CultureInfo does not overload the operator.
        ShowRestartRequiredMessage = (Presenter.CurrentLanguage != _selectedLanguage);
			}
		}

    public bool ShowRestartRequiredMessage
    {
      get { return _showRestartRequiredMessage; }
      set
      {
        Set(value, () => ShowRestartRequiredMessage, v => _showRestartRequiredMessage = v);
      }
    }

	  public ServerSettings ServerSettings 
    {
	    get { return _serverSettings; }
	    set
	    {
	      _serverSettings = value;
        // A single notification for all properties refreshes Host, Port, the backup fields and the
        // timeout, since they all read from this object.
        FireAllPropertiesChanged();
	    }
	  }

    public string Host 
    {
		  // These getters throw NullReferenceException while ServerSettings is null.
		  get { return ServerSettings.Host; }
    }

	  public int Port 
    {
      get { return ServerSettings.ServicePort; }
	  }

    public string BackupFolder 
    {
      get { return ServerSettings.BackupFolder; }
    }

    public string BackupTime 
    {
      // Only the time of day is shown, in the current culture's short format, such as 14:30 or
      // 2:30 PM.
      get { return ServerSettings.BackupDate.ToShortTimeString(); }
    }

    public bool BackupIsActive
    {
      get { return ServerSettings.BackupIsActive; }
    }

    public int SiteTakeoverTimeout
    {
      get { return ServerSettings.SiteTakeoverTimeout; }
    }

    public bool IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        // Besides storing the flag, a change also refreshes every property binding.
        Set(value, () => IsBusy, 
            x => { _isBusy = value; }, 
            x => { FireAllPropertiesChanged(); });
      }
    }

    public void FireCommandsCanExecuteChanged()
    {
      // Only start and stop have CanExecute conditions, so only they need to be re-queried.
      StartServiceCommand.RaiseCanExecuteChanged();
      StopServiceCommand.RaiseCanExecuteChanged();
    }
	}
}
