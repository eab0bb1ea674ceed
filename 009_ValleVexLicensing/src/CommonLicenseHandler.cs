/*
 * Picks one active license from several sources and keeps it in `_applicationLicense`.
 * `Initialize` tries the sources in a fixed order set by `Settings`. If none is accepted, it shows
 * a failure dialog and tries again until a license passes or the user cancels. After success it
 * takes off one trial run and starts a `LicenseStatusPoller`. When the poller reports a lost
 * license, the handler reinitializes the same license or raises `ApplicationLicenseLost`.
 * `Settings` must be assigned before `Initialize`, and all dialogs and message boxes go through
 * the `IInvokeHandler` that `Initialize` stores.
 */
using ValleVex.Io;
using ValleVex.Licensing.ApplicationLicenses;
using ValleVex.Licensing.ApplicationLicenses.RockeyLicense;
using ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey;
using ValleVex.Licensing.LicenseFailure;
using ValleVex.Licensing.Properties;
using ValleVex.Logging;
using ValleVex.ManagerUtils;
using System;
using System.Windows;

namespace ValleVex.Licensing
{
    public class CommonLicenseHandler
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the candidate being probed as well as the accepted license: each `TryInitialize*`
        /// method overwrites it before probing, so after a failed attempt it holds that failed
        /// candidate and `HasApplicationLicense` reports false.
        /// </summary>
        private IApplicationLicense _applicationLicense;
        private IInvokeHandler _invokeHandler;
        /// <summary>
        /// Set by `ReadAndValidateApplicationLicense` when the trial has expired; nothing here
        /// clears it, so every later failure dialog first shows the trial-expired message.
        /// </summary>
        private bool _trialLicenseExpired;
        private CommonLicenseHandlerSettings _settings;
        private LicenseStatusPoller _licenseStatusPoller;
        private LicenseFailureDialogSettings _licenseFailureDialogSettings;
        private Window _parentWindow;
        /// <summary>
        /// Raised only when the poller reports a loss, the license is not of type `RockeyNetwork`,
        /// and `ReInitialize` fails.
        /// </summary>
        public event Action ApplicationLicenseLost;

        /// <summary>
        /// Taken as the active license only when it is already initialized; it is activated when
        /// the user picks Demo in the failure dialog.
        /// </summary>
        public IActivateableApplicationLicense DemoApplicationLicense { get; set; }
        public IActivateableApplicationLicense DebugApplicationLicense { get; set; }
        

        public CommonLicenseHandler(ILogger logger)
        {
            _logger = logger;
        }

        public CommonLicenseHandlerSettings Settings
        {
            get
            {
                // Throws a plain `Exception` when unset, so `Initialize` fails at its first source
                // check if `Settings` was never assigned.
                if (_settings == null)
                {
                    throw new Exception("You have to set the Settings before using the CommonLicenseHandler");
                }
                return _settings;
            }

            set => _settings = value;
        }

        public LicenseType CurrentLicenseType
        {
            // Reads through `_applicationLicense` without a null check, so it is only meaningful
            // after `Initialize` has set a candidate.
            get { return _applicationLicense.LicenseType; }
        }

        public uint CurrentKeyHardwareId
        {
            get
            {
                return _applicationLicense.KeyHardwareId;
            }
        }

        /// <summary>
        /// Throws unless the current license passes `HasApplicationLicense`, then returns the
        /// status of the requested option.
        /// </summary>
        public LicenseCheckStatus CheckLicense(ApplicationType applicationType, int optionNumber, string applicationVersion)
        {
            if (!HasApplicationLicense)
                throw new ApplicationException("You must initialize first.");

            return CheckLicenseForReleaseMode(optionNumber);
        }

        private LicenseCheckStatus CheckLicenseForReleaseMode(int optionNumber)
        {
            try
            {
                // Rechecks the license so one that became invalid after the first check yields
                // `NoHardwareKey`; exceptions from the license are logged and turned into
                // `UnknownError` instead of propagating.
                if (HasApplicationLicense)
                    return _applicationLicense.GetLicenseStatus(optionNumber);

                return LicenseCheckStatus.NoHardwareKey;
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
                return LicenseCheckStatus.UnknownError;
            }

        }

        public bool Initialize(IInvokeHandler invokeHandler, ApplicationType applicationType, Window splashWindow)
        {
            // Kept so the default failure dialog can use this window as its owner; it only takes
            // effect if no dialog settings were set beforehand.
            _parentWindow = splashWindow;
            return Initialize(invokeHandler, applicationType);
        }

        public bool Initialize(IInvokeHandler invokeHandler, ApplicationType applicationType)
        {
            _invokeHandler = invokeHandler;
            // Each pass retries every enabled source. Choosing Demo only activates the demo
            // license, and the next pass can then pick it up through
            // `TryInitializeUserActivatedApplicationLicense`. Any result other than Cancel or Demo
            // simply retries.
            while (!HasApplicationLicense)
            {
                TryInitializeAllTypesOfLicenses(applicationType);
                if (!HasApplicationLicense)
                {
                    LicenseFailureDialogResult licenseFailureDialogResult = ShowLicenseFailureDialog();
                    if (licenseFailureDialogResult == LicenseFailureDialogResult.Cancel)
                        return false;

                    if (licenseFailureDialogResult == LicenseFailureDialogResult.Demo)
                        ActivateDemoLicense();
                }
            }

            // Runs once per successful `Initialize`, after a license was accepted, and only then
            // is polling started on that license.
            DecrementTrialRunsLeft();
            InitializeLicenseKeyPolling();

            return true;
        }

        public void SetLicenseFailureDialogSettings(LicenseFailureDialogSettings settings)
        {
            _licenseFailureDialogSettings = settings;
        }

        private LicenseFailureDialogResult ShowLicenseFailureDialog()
        {
            // The expired-trial notice is shown before the dialog, so the user sees why no license
            // was accepted.
            if (_trialLicenseExpired)
            {
                ShowMessageBoxInvoked(Resources.LICRES_TRIALEXPIRED_MSG);
            }

            var createLicense = LicenseFailureDialogResult.Cancel;
            if (_licenseFailureDialogSettings == null)
            {
                SetDefaultLicenseFailureDialogSettings();
            }

            // `createLicense` is read right after `Invoke` returns, so the result depends on
            // `Invoke` running the delegate before returning; otherwise Cancel is returned.
            _invokeHandler.Invoke(() =>
            {
                LicenseFailurePresenter licenseFailurePresenter = new LicenseFailurePresenter();
                licenseFailurePresenter.Initialize(_settings);
                licenseFailurePresenter.SetDialogSettings(_licenseFailureDialogSettings);
                createLicense = licenseFailurePresenter.ShowDialog();
            });
            return createLicense;
        }

        private void SetDefaultLicenseFailureDialogSettings()
        {
            // Defaults show both the server and demo buttons; the owner stays null unless a splash
            // window was passed to `Initialize`.
            _licenseFailureDialogSettings = new LicenseFailureDialogSettings()
            {
                ShowServerButton = true,
                ShowDemoButton = true,
                Owner = null
            };
            if (_parentWindow != null)
            {
                _licenseFailureDialogSettings.Owner = _parentWindow;
            }
        }

        /// <summary>
        /// Precedence is debug, demo, local Rockey, local Sentinel, network Rockey, then offline.
        /// Each step is skipped once a license is accepted, so later sources are not even
        /// constructed.
        /// </summary>
        private void TryInitializeAllTypesOfLicenses(ApplicationType applicationType)
        {
            if (!HasApplicationLicense && Settings.IsDebug)
                InitializeDebugApplicationLicense();

            if (!HasApplicationLicense && Settings.UseDemoLicense)
                TryInitializeUserActivatedApplicationLicense();

            if (!HasApplicationLicense && Settings.UseLocalRockeyLicense)
                TryInitializeLocalRockey(new LocalRockeyApplicationLicense(applicationType));

            if (!HasApplicationLicense && Settings.UseLocalSentinelLicense)
                TryInitializeLocalSentinelKey(new SentinelApplicationLicense(applicationType, _logger));

            if (!HasApplicationLicense && Settings.UseNetworkRockeyLicense)
                TryInitializeNetworkRockey(new RemoteRockeyApplicationLicense(applicationType, new FileGateway(_logger),
                    new RockeyOperations(new AcNetRockey4nd())));
            
            if (!HasApplicationLicense && Settings.UseOfflineLicense)
                TryInitializeOfflineLicense (new OfflineApplicationLicense(applicationType));
        }

        /// <summary>
        /// Probes only the local Rockey key, ignoring the `Settings` flags, and replaces the
        /// current license even when the probe fails.
        /// </summary>
        public bool ValidateApplicationLicenseOnLocalRockey(IInvokeHandler invokeHandler, ApplicationType applicationType)
        {
            _invokeHandler = invokeHandler;
            TryInitializeLocalRockey(new LocalRockeyApplicationLicense(applicationType));
            return HasApplicationLicense;
        }

        private void ActivateDemoLicense()
        {
            if (HasDemoApplicationLicense)
                DemoApplicationLicense.Activate();
        }

        private void InitializeLicenseKeyPolling()
        {
            // A new poller is created on each call and wired to `OnApplicationLicenseLost` before
            // polling starts, so no loss report is missed.
            _licenseStatusPoller = new LicenseStatusPoller();
            _licenseStatusPoller.ApplicationLicenseLost += OnApplicationLicenseLost;
            _licenseStatusPoller.StartPolling(_applicationLicense);
        }

        private void DecrementTrialRunsLeft()
        {
            _applicationLicense.DecrementTrialRunsLeft();
            // Saves the decremented counter right away so the used run persists.
            _applicationLicense.WriteData(SublicenseWriteMode.Exclude);
        }

        private bool HasApplicationLicense
        {
            get
            {
                // A license counts only if it exists, is initialized and valid, and option 0 is
                // either unrestricted or a valid trial.
                return _applicationLicense != null && _applicationLicense.IsInitialized && _applicationLicense.IsValid &&
                       (_applicationLicense.HasUnrestrictedLicense(0) ||
                        _applicationLicense.HasValidTrialLicense(0));
            }
        }

        private bool HasDemoApplicationLicense
        {
            get { return DemoApplicationLicense != null; }
        }

        private bool HasDebugApplicationLicense
        {
            get { return DebugApplicationLicense != null; }
        }

        private void OnApplicationLicenseLost()
        {
            // Losses of a network Rockey license are ignored: polling is not restarted and the
            // event is not raised.
            if(_applicationLicense.LicenseType == LicenseType.RockeyNetwork)
                return;
            if (ReInitialize())
            {
                // Polling resumes on the same object that `ReInitialize` just re-read.
                _licenseStatusPoller.StartPolling(_applicationLicense);
            }
            else
            {
                ApplicationLicenseLost?.Invoke();
            }
        }

        private bool ReInitialize()
        {
            // Reset and Initialize act on the existing object, so the license type and settings
            // chosen at startup are kept.
            _applicationLicense.Reset();
            _applicationLicense.Initialize();
            if (_applicationLicense.IsInitialized)
            {
                try
                {
                    // A reinitialized trial license again loses a run and shows the trial message,
                    // as on its first read. A `LicenseException` here means failure, but other
                    // exceptions propagate to the poller's caller.
                    ReadAndValidateApplicationLicense();
                    return true;
                }
                catch (LicenseException)
                {
                }
            }

            return false;
        }

        private void ShowMessageBoxInvoked(string message)
        {
            // Message boxes are owned by the application's main window and shown through the
            // invoke handler.
            _invokeHandler.Invoke(() => MessageBox.Show(System.Windows.Application.Current.MainWindow, message));
        }

        private void ShowInfoMessageBoxInvoked(string message, string caption)
        {
            _invokeHandler.Invoke(() => MessageBox.Show(System.Windows.Application.Current.MainWindow, message,
                caption, MessageBoxButton.OK, MessageBoxImage.Information)
            );
        }

        private void InitializeDebugApplicationLicense()
        {
            if (HasDebugApplicationLicense)
            {
                // The debug license is accepted as activated, without reading or validating its
                // data.
                DebugApplicationLicense.Activate();
                _applicationLicense = DebugApplicationLicense;
            }
        }

        private void TryInitializeLocalRockey(RockeyApplicationLicenseBase rockeyKey)
        {
            try
            {
                _applicationLicense = rockeyKey;
                // Scans attached keys one by one: a key that is initialized but not accepted is
                // closed before `HasAnotherKey(false)` moves to the next. The scan stops at the
                // first accepted key or when none remain.
                do
                {
                    rockeyKey.Initialize();
                    if (rockeyKey.IsInitialized)
                    {
                        ReadAndValidateApplicationLicense();
                        if(!HasApplicationLicense)
                            rockeyKey.Close();
                    }
                    
                } while (!HasApplicationLicense && rockeyKey.HasAnotherKey(false));
            }
            catch (LicenseException exception)
            {
                _logger.Error(exception.Message, exception);
            }
        }

        private void TryInitializeLocalSentinelKey(SentinelApplicationLicense sentinelKey)
        {
            try
            {
                _applicationLicense = sentinelKey;
                if (sentinelKey.Initialize())
                {
                    // A network-type Sentinel key is reported as unsupported and its data is never
                    // read.
                    if (sentinelKey.LicenseType == LicenseType.SentinelNetwork)
                    {
                        ShowMessageBoxInvoked(Resources.UNSUPPORTED_KEYTYPE_SENTINELNETWORK);
                    }
                    else
                    {
                        ReadAndValidateApplicationLicense();
                    }
                }
            }
            catch (LicenseException exception)
            {
                _logger.Error(exception.Message, exception);
            }
        }

        private void TryInitializeNetworkRockey(RemoteRockeyApplicationLicense rockeyKey)
        {
            try
            {
                _applicationLicense = rockeyKey;
                // `Settings.LicenseServer` reads the ini file at `RockeyIniFilePath`, so that path
                // must be valid before network keys are probed. The probe runs only with a
                // non-empty server and `UseLicenseServer` on.
                if (Settings.LicenseServer.Length > 0 && Settings.UseLicenseServer)
                {
                    rockeyKey.IniPathname = Settings.RockeyIniFilePath;
                    do
                    {
                        rockeyKey.Initialize();
                        if (rockeyKey.IsInitialized)
                        {
                            ReadAndValidateApplicationLicense();
                            if (!HasApplicationLicense)
                                rockeyKey.Close();
                        }
                        else if (rockeyKey.LastKeyErrorCode == Ry4ErrCode.ERR_NET_LOGIN)
                        {
                            // A network login error shows the no-license message, and the loop
                            // still moves on to another key if `HasAnotherKey(true)` reports one.
                            ShowMessageBoxInvoked(Resources.NO_LICENSE_MSG);
                        }

                    } while (!HasApplicationLicense && rockeyKey.HasAnotherKey(true));
                }
            }
            catch (LicenseException exception)
            {
                _logger.Error(exception.Message, exception);
            }
        }

        private void TryInitializeOfflineLicense(OfflineApplicationLicense offlineLicense)
        {
            _applicationLicense = offlineLicense;
            // Without a stored offline license there is nothing to read, and the method leaves the
            // offline candidate unaccepted.
            if(!OfflineApplicationLicense.ExistsOfflineApplicationLicenseInIsolatedStorage)
                return;

            // Unlike the other sources, this call is not wrapped in a try block, so a
            // `LicenseException` here propagates out of `Initialize`.
            ReadAndValidateApplicationLicense();
            var caption = Resources.OFFLINE_LICENSE;
            if (offlineLicense.IsValid)
            {
                // For example, with 12 days remaining the message is the offline-license text, a
                // period, the days-left label, a colon and 12.
                var message = string.Format("{0}. {1}: {2}", Resources.OFFLINE_LICENSE, Resources.DAYS_LEFT,
                    offlineLicense.DaysRemaining);

                ShowInfoMessageBoxInvoked(message, caption);
            }
            else if (offlineLicense.HasExpired)
            {
                ShowInfoMessageBoxInvoked(Resources.OFFLINE_LICENSE_EXPIRED_MSG, caption);
            }
            else
            {
                ShowInfoMessageBoxInvoked(Resources.OFFLINE_LICENSE_INVALID_MSG, caption);
                // Only a stored license that is neither valid nor expired is deleted; an expired
                // one is kept.
                OfflineApplicationLicense.RemoveLicenseFileFromIsolatedStorage();
            }
        }
        private void TryInitializeUserActivatedApplicationLicense()
        {
            // Demo is accepted as is, without reading or validating data, and only if it was
            // already initialized.
            if (HasDemoApplicationLicense && DemoApplicationLicense.IsInitialized)
            {
                _applicationLicense = DemoApplicationLicense;
            }
        }

        private void ReadAndValidateApplicationLicense()
        {
            _applicationLicense.ReadLicenseData();
            // Only option 0 is checked here. A trial status takes off a run and saves it before
            // the message, so the count shown already excludes this run.
            LicenseCheckStatus licenseStatus = _applicationLicense.GetLicenseStatus(0);
            if (licenseStatus == LicenseCheckStatus.TrialLicense)
            {
                DecrementTrialRunsLeft();
                ShowMessageBoxInvoked(String.Format(Resources.LICRES_TRIAL_MSG,
                    _applicationLicense.TrialRunsLeft));
            }

            else if (licenseStatus == LicenseCheckStatus.TrialLicenseExpired)
                _trialLicenseExpired = true;
        }

        public int CreateOfflineLicense(ApplicationType applicationType)
        {
            var offlineApplicationLicense = new OfflineApplicationLicense(applicationType);
            // Copies the current license into a new offline license and writes it to isolated
            // storage. `IsAllowedToCreateOfflineLicense` is not checked here, and 30 is returned
            // whatever `TryWriteToIsolatedStorage` reports.
            _applicationLicense.CloneTo(offlineApplicationLicense);
            offlineApplicationLicense.TryWriteToIsolatedStorage();
            return 30;
        }

        public void RenewOfflineLicense()
        {
            if (!IsAllowedToCreateOfflineLicense)
            {
                throw new ApplicationException("Not allowed to create offline license in this stage.");
            }
            OfflineApplicationLicense.RenewLicenseInIsolatedStorage();
        }

        public bool IsAllowedToCreateOfflineLicense
        {
            get
            {
                // Allowed only for license types other than Demo, Offline and Debug, and only when
                // the user's domain matches `DomainNameReader`'s list.
                return CurrentLicenseType != LicenseType.Demo && CurrentLicenseType != LicenseType.Offline &&
                       CurrentLicenseType != LicenseType.Debug && DomainNameReader.IsUserInObriTiaDomain;

            }
        }

        public void CloseNetworkLicense()
        {
            // Only network Rockey licenses are closed; other license types are left open.
            if (_applicationLicense.LicenseType == LicenseType.RockeyNetwork)
                _applicationLicense.Close();
        }
    }
}
