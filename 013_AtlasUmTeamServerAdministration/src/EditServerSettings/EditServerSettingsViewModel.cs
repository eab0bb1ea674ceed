/*
 * Backs the dialog that edits server settings. Its properties read and write a ServerSettings
 * object passed to Initialize, validation rules check each field, and the three commands forward
 * to the presenter. Initialize must run before any property is read, and Presenter must be set
 * before any command executes. HasChanged records any property change made after Initialize.
 */
using ValleVex.Wpf.Commands;
using ValleVex.Wpf.Validation.BusinessRules;
using ValleVex.Wpf.ViewModels;
using Atlas.Um.TeamServerService.Settings;

namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
    public class EditServerSettingsViewModel : ValidatingViewModelBase<EditServerSettingsViewModel>
    {
        public EditServerSettingsViewModel()
        {
            OkCommand = new DelegateCommand(() => Presenter.Confirm());
            CancelCommand = new DelegateCommand(() => Presenter.Cancel());
            SelectFolderCommand = new DelegateCommand(() => Presenter.SelectFolder());

            _backupFolderValidationRule = new PathValidationRule();

            // The folder rule is kept in a field so that BackupIsActive can switch it on and off.
            AddValidationRule(_backupFolderValidationRule, s => s.BackupFolder);
            // Port must lie between 0 and ushort.MaxValue (65535), while the timeout has only a
            // lower bound of 0.
            AddValidationRule(new IntegerRangeValidationRule {MinInclusive = 0, Max = ushort.MaxValue}, s => s.Port);
            AddValidationRule(new IntegerRangeValidationRule {MinInclusive = 0}, s => s.SiteTakeoverTimeout);
            AddValidationRule(new UriValidationRule(), x => x.Host);
        }

        public void Initialize(ServerSettings serverSettings)
        {
            ServerSettings = serverSettings;
            BackupFolder = ServerSettings.BackupFolder;
            BackupIsActive = ServerSettings.BackupIsActive;

            // The handler is attached after BackupFolder and BackupIsActive are copied in, so
            // those two setter calls leave HasChanged false.
            PropertyChanged += (sender, args) => HasChanged = true;
        }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        public DelegateCommand SelectFolderCommand { get; private set; }

        public EditServerSettingsPresenter Presenter { get; set; }
        
        public ServerSettings ServerSettings { get; private set; }

        public string Host
        {
            get { return ServerSettings.Host; }
            set
            {
                Set(value, () => Host,
                    x =>
                    {
                        ServerSettings.Host = x;
                    });
            }
        }

        public int Port
        {
            get { return ServerSettings.ServicePort; }
            set
            {
                Set(value, () => Port,
                    x =>
                    {
                        ServerSettings.ServicePort = x;
                    });
            }
        }

        public int SiteTakeoverTimeout
        {
            get { return ServerSettings.SiteTakeoverTimeout; }
            set
            {
                Set(value, () => SiteTakeoverTimeout,
                    x =>
                    {
                        ServerSettings.SiteTakeoverTimeout = x;
                    });
            }
        }

        public bool HasChanged;

        #region Backup settings

        private readonly PathValidationRule _backupFolderValidationRule;
        private string _backupFolder;

        /// <summary>
        /// Unlike the other properties, this value is stored in _backupFolder, and
        /// ServerSettings.BackupFolder is written only by the last callback passed to Set.
        /// </summary>
        public string BackupFolder
        {
            get { return _backupFolder; }
            set
            {
                Set(value, () => BackupFolder,
                    x =>
                    {
                        _backupFolder = x;
                    },
                    null,
                    x =>
                    {
                        ServerSettings.BackupFolder = x;
                    });
            }
        }

        public string BackupTimeHour
        {
            // The format "0#" pads to two digits, so hour 7 reads as "07".
            get { return ServerSettings.BackupDate.Hour.ToString("0#"); }
            set
            {
                Set(value, () => BackupTimeHour,
                    x =>
                    {
                        // Shifts the date by the difference in hours. From 07:30, entering "22"
                        // adds 15 hours and gives 22:30 on the same day, while "25" adds 18 hours
                        // and lands on 01:30 the next day. Non-numeric text makes int.Parse throw.
                        ServerSettings.BackupDate = ServerSettings.BackupDate.AddHours(int.Parse(x) - ServerSettings.BackupDate.Hour);
                    });
            }
        }

        public string BackupTimeMinute
        {
            get { return ServerSettings.BackupDate.Minute.ToString("0#"); }
            set
            {
                Set(value, () => BackupTimeMinute,
                    x =>
                    {
                        // This shifts the date by minutes in the same way: from minute 45,
                        // entering "10" adds -35 minutes and leaves the hour as it was.
                        ServerSettings.BackupDate = ServerSettings.BackupDate.AddMinutes(int.Parse(x) - ServerSettings.BackupDate.Minute);
                    });
            }
        }

        public bool BackupIsActive
        {
            get { return ServerSettings.BackupIsActive; }
            set
            {
                // The rule is switched before Set runs, so the folder is validated only while
                // backup is active.
                _backupFolderValidationRule.IsEnabled = value;

                Set(value, () => BackupIsActive,
                    x =>
                    {
                        ServerSettings.BackupIsActive = x;
                    },
                    x =>
                    {
                        // Reassigning BackupFolder sends it through its setter again, so the
                        // folder is checked under the rule's new enabled state.
                        BackupFolder = ServerSettings.BackupFolder;
                    });
            }
        }
        #endregion
    }
}
