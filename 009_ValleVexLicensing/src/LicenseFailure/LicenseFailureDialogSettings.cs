/*
 * Settings read by LicenseFailurePresenter.SetDialogSettings: which buttons to show, the window
 * title and the owner window.
 */
using System.Windows;

namespace ValleVex.Licensing.LicenseFailure
{
  public class LicenseFailureDialogSettings
  {
    public bool ShowServerButton { get; set; }
    public bool ShowDemoButton { get; set; }
    public string Title { get; set; }
    public Window Owner { get; set; }
  }
}
