/*
 * Drives the license server dialog: Initialize must run first, building the view model from the
 * settings and the view around it, and then ShowDialog blocks until Confirm or Cancel closes the
 * view. Confirm copies the view model's values back into the settings only when they are valid.
 */
using System.Windows;
using ValleVex.Licensing.Properties;
using ValleVex.Wpf.Extensions;

namespace ValleVex.Licensing.LicenseSettings
{
    /// <summary>
    /// Shows the license server settings; OK with valid input writes the server to the Rockey ini
    /// file (and the stored server file) and the choice to the user settings.
    /// </summary>
    public class LicenseSettingsPresenter
    {
        private CommonLicenseHandlerSettings _settings;
        private LicenseSettingsView _view;
        private LicenseSettingsViewModel _viewModel;

        public void Initialize(CommonLicenseHandlerSettings settings)
        {
            _settings = settings;
            _viewModel = new LicenseSettingsViewModel
            {
                Presenter = this,
                DialogTitle = Resources.LICENSE_SERVER_SETTINGS,
                UseLicenseServer = settings.UseLicenseServer,
                LicenseServer = settings.LicenseServer
            };
            _view = new LicenseSettingsView { ViewModel = _viewModel };
        }

        public bool ShowDialog()
        {
            // ShowDialog returns a nullable bool; comparing with true maps both null and false to
            // false.
            return _view.ShowDialog() == true;
        }

        public bool ShowDialog(Window owner)
        {
            return _view.ShowDialog(owner) == true;
        }

        public void Confirm()
        {
            if (_viewModel.IsValid)
            {
                _settings.LicenseServer = _viewModel.LicenseServer;
                _settings.UseLicenseServer = _viewModel.UseLicenseServer;
                // Setting DialogResult to true makes the pending ShowDialog return true.
                _view.DialogResult = true;
                _view.Close();
            }
            else
            {
                // Invalid input keeps the dialog open and leaves the settings untouched.
                _view.ShowValidationError();
            }
        }

        public void Cancel()
        {
            _view.DialogResult = false;
            _view.Close();
        }
    }
}
