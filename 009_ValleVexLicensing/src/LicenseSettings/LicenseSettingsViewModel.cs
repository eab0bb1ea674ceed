/*
 * View model for the license server settings dialog. OK and Cancel commands forward to the
 * Presenter's Confirm and Cancel. LicenseServer is checked by a URI rule registered in the
 * constructor. UseLicenseServer switches that rule's IsEnabled, so the address is only checked
 * when a server is in use.
 */
using System.Linq.Expressions;
using System.Windows.Input;

using ValleVex.Wpf.Commands;
using ValleVex.Wpf.ViewModels;
using ValleVex.Wpf.Validation.BusinessRules;

namespace  ValleVex.Licensing.LicenseSettings
{
  public class LicenseSettingsViewModel : ValidatingViewModelBase<LicenseSettingsViewModel>
  {
    private string _licenseServer;
    private bool _useLicenseServer;
    private readonly UriValidationRule _serverUriValidationRule;

    public LicenseSettingsPresenter Presenter { get; set; }
    public ICommand OkCommand { get; }
    public ICommand CancelCommand { get; }

    public LicenseSettingsViewModel()
    {
      OkCommand = new DelegateCommand(() => Presenter.Confirm());
      CancelCommand = new DelegateCommand(() => Presenter.Cancel());
      _serverUriValidationRule = new UriValidationRule();

      // Binds the rule to LicenseServer through the property expression.
      AddValidationRule(_serverUriValidationRule, x => x.LicenseServer);
    }

    public string LicenseServer
    {
      get { return _licenseServer; }
      set
      {
        Set(value, () => LicenseServer, x => _licenseServer = x);
      }
    }

    public bool UseLicenseServer
    {
      get { return _useLicenseServer; }
      set
      {
        // Unchecking the server option disables the URI rule, so an empty or malformed address is
        // then not checked.
        _serverUriValidationRule.IsEnabled = value;
        Set(value, () => UseLicenseServer, x => _useLicenseServer = x);
      }
    }

    /// <summary>
    /// Plain auto-property assigned without Set.
    /// </summary>
    public string DialogTitle { get; set; }
  }
}
