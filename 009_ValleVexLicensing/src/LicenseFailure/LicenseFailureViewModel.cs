/*
 * View model for the failure dialog. Its four commands forward to the matching Presenter methods,
 * and two flags control button visibility. The lambdas read Presenter when they run, so it can be
 * assigned after construction but must be set before any command fires.
 */
using System.Windows.Input;

using ValleVex.Wpf.Commands;
using ValleVex.Wpf.ViewModels;

namespace  ValleVex.Licensing.LicenseFailure
{
  public class LicenseFailureViewModel : ViewModelBase
  {
    private bool _showServerButton;
    private bool _showDemoButton;

    public LicenseFailurePresenter Presenter { get; set; }
    public ICommand RetryCommand { get; }
    public ICommand ServerSettingsCommand { get; }
    public ICommand DemoCommand { get; }
    public ICommand CancelCommand { get; }

    public LicenseFailureViewModel()
    {
      RetryCommand = new DelegateCommand(() => Presenter.Retry());
      ServerSettingsCommand = new DelegateCommand(() => Presenter.ServerSettings());
      DemoCommand = new DelegateCommand(() => Presenter.Demo());
      CancelCommand = new DelegateCommand(() => Presenter.Cancel());
    }

    public bool ShowServerButton
    {
      get { return _showServerButton; }
      // Stores through the base class Set helper, passing the property expression and a field
      // assigner.
      set { Set(value, () => ShowServerButton, x => _showServerButton = x); }
    }

    public bool ShowDemoButton
    {
      get { return _showDemoButton; }
      set { Set(value, () => ShowDemoButton, x => _showDemoButton = x); }
    }
  }
}
