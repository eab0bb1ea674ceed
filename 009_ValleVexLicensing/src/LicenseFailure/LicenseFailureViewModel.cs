using System.Windows.Input;

using ValleVex.Wpf.Commands;
using ValleVex.Wpf.ViewModels;

namespace  ValleVex.Licensing.LicenseFailure
{
  /// <summary>
  /// Every command forwards to Presenter, which must be set before any button is used.
  /// </summary>
  public class LicenseFailureViewModel : ViewModelBase
  {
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

    public bool ShowServerButton { get; set; }
    public bool ShowDemoButton { get; set; }
  }
}
