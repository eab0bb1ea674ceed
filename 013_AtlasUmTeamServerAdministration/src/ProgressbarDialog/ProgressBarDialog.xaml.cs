using System.Windows;

namespace Atlas.Um.TeamServerAdministration.ProgressbarDialog
{
  /// <summary>
  /// Shows a running bar until ProgressbarViewModel closes it.
  /// </summary>
  public partial class ProgressBarDialog : Window
  {
    public ProgressBarDialog()
    {
      InitializeComponent();
    }

    public ProgressbarViewModel ViewModel
    {
      set { DataContext = value; }
    }
  }
}
