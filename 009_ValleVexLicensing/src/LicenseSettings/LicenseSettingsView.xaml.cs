/*
 * Code-behind that exposes DataContext as a typed ViewModel and shows a validation popup anchored
 * on OkButton. Closing hides the popup if it is open, so it does not outlast the window.
 */
using System.ComponentModel;

using ValleVex.Wpf.Controls.ValidationMessaging;

namespace  ValleVex.Licensing.LicenseSettings
{
  public partial class LicenseSettingsView
  {
    public LicenseSettingsView()
    {
      InitializeComponent();      
      Closing += OnClosing;
    }

    private void OnClosing(object sender, CancelEventArgs e)
    {
      ValidationMessage.HidePopupIfOpen(OkButton);
    }

    public LicenseSettingsViewModel ViewModel
    {
      // Returns null if DataContext holds any other type.
      get { return DataContext as LicenseSettingsViewModel; }
      set { DataContext = value; }
    }

    public void ShowValidationError()
    {
      ValidationMessage.ShowPopup(OkButton);
    }
  }
}
