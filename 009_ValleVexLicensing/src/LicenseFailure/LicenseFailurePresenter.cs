/*
 * Drives the license failure dialog. Initialize creates the view and view model and links them
 * both ways, and it must run before SetDialogSettings or ShowDialog. ShowDialog blocks until one
 * of the view model's commands calls Retry, ServerSettings, Demo or Cancel, each of which sets
 * DialogResult and closes the window. The nullable WPF result and _licenseResult are then mapped
 * to Retry, Demo or Cancel.
 */
using System.Windows;

using ValleVex.Licensing.LicenseSettings;
using ValleVex.Licensing.Properties;

namespace  ValleVex.Licensing.LicenseFailure
{
  public class LicenseFailurePresenter
  {
    private LicenseFailureView _view;
    private LicenseFailureViewModel _viewModel;
    private CommonLicenseHandlerSettings _settings;
    private LicenseResult _licenseResult;
    private Window _owner;
    private string _title;

    public void Initialize(CommonLicenseHandlerSettings settings)
    {
      _settings = settings;
      _view = new LicenseFailureView();
      _viewModel = new LicenseFailureViewModel();
      _view.ViewModel = _viewModel;
      _viewModel.Presenter = this;
    }

    public void SetDialogSettings(LicenseFailureDialogSettings licenseFailureDialogSettings)
    {
      _viewModel.ShowServerButton = licenseFailureDialogSettings.ShowServerButton;
      _viewModel.ShowDemoButton = licenseFailureDialogSettings.ShowDemoButton;
      _owner = licenseFailureDialogSettings.Owner;
      _title = licenseFailureDialogSettings.Title;
    }

    public LicenseFailureDialogResult ShowDialog()
    {
      // Centered on screen by default; once an owner is given, centered on the owner.
      _view.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      if (_owner != null)
      {
        _view.Owner = _owner;
        _view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      }

      if (_title != null)
      {
        _view.Title = _title;
      }

      var dialogResult = _view.ShowDialog();

      // Both null and false map to Cancel.
      if (dialogResult == null)
      {
        return LicenseFailureDialogResult.Cancel;
      }

      if (dialogResult == true)
      {
        // Demo only when Demo() set _licenseResult. Retry() and a confirmed server-settings dialog
        // both give Retry.
        return _licenseResult == LicenseResult.DemoLicense ? LicenseFailureDialogResult.Demo : LicenseFailureDialogResult.Retry;
      }
      else
      {
        return LicenseFailureDialogResult.Cancel;
      }

    }

    public void Retry()
    {
      _view.DialogResult = true;
      _view.Close();
    }

    public void ServerSettings()
    {
      var serverPresenter = new LicenseSettingsPresenter();
      serverPresenter.Initialize(_settings);
      // The settings dialog is shown over the failure view whenever one exists.
      var serverDialogResult = _view is null ? serverPresenter.ShowDialog() : serverPresenter.ShowDialog(_view);
      if (serverDialogResult)
      {
        // Closes the failure dialog with true, so ShowDialog reports Retry.
        Retry();
      }
    }
    
    public void Demo()
    {
      var result = MessageBox.Show(Resources.RUNNING_DEMO_LICENSE_EXPORTING_IS_DISABLED_FOR_ALL_PUBLIC_FORMATS,
        _settings.ProductName + " " + Resources.DEMO, MessageBoxButton.OKCancel, MessageBoxImage.Information);
      // Cancelling the message box leaves the failure dialog open with nothing changed.
      if (result == MessageBoxResult.OK)
      {
        _licenseResult = LicenseResult.DemoLicense;
        _view.DialogResult = true;
        _view.Close();
      }
    }

    public void Cancel()
    {
      _view.DialogResult = false;
      _view.Close();
    }
  }
}
